using System.ComponentModel;

namespace Eltima
{
	/// <summary>
	/// Base of the observable objects: raises PropertyChanged for the named property.
	/// </summary>
	public class PropertyObservable : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName) =>
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
