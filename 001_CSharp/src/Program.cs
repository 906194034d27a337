using System;
using System.Windows.Forms;

namespace CSharp
{
	static class Program
	{
		/// <summary>
		/// The main entry point of the sample: it runs MainForm, which connects to the service on load.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
