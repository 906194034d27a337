/*
 * Runs the WinForms sample end to end. Each test opens MainForm, empties the service through
 * DeleteAll, then creates or edits connections through AddForm and EditForm. It checks the tree
 * lines, the log and the values the service stored, which the helpers read straight through
 * MainForm's sec_ calls. Parallel runs are turned off because every test talks to the same service
 * state.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CSharp;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSharp.Tests
{
	/// <summary>
	/// Drives the sample's forms by their controls, as a user does, against the sec.dll stand-in.
	/// Each test starts a fresh MainForm on an emptied service and closes it (disconnecting) at the end.
	/// </summary>
	public class SampleTests : IDisposable
	{
		/// <summary>
		/// A new MainForm for each test, because xUnit creates a new instance of the class for
		/// every test.
		/// </summary>
		readonly MainForm main = new MainForm();

		public SampleTests()
		{
			main.Show();
			// Emptying the service and the log first keeps leftovers from an earlier test out of
			// the assertions.
			Find<Button>(main, "DeleteAll").PerformClick();
			Log.Items.Clear();
		}

		public void Dispose() => main.Close();

		/// <summary>
		/// The search covers nested controls too; Single throws when the name matches no control or
		/// more than one.
		/// </summary>
		static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

		TreeView Tree => Find<TreeView>(main, "TreeView");
		ListBox Log => Find<ListBox>(main, "log");

		/// <summary>
		/// Top-level nodes are keyed by connection name, and their children are that connection's
		/// status lines.
		/// </summary>
		string[] Lines(string name) => Tree.Nodes[name].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

		/// <summary>
		/// Opens AddForm as Add does (without the modal loop), lets the test set it up, applies it
		/// and refreshes the tree as Add does on OK.
		/// </summary>
		AddForm Add(Action<AddForm> setUp)
		{
			// The form is shown without ShowDialog, so the test keeps control while it sets
			// fields.
			var form = new AddForm(main);
			form.Show();
			setUp(form);
			Find<Button>(form, "btnApply").PerformClick();
			Assert.Equal(DialogResult.OK, form.DialogResult);
			main.RefreshTree();
			return form;
		}

		static void AddHost(Form form, string host, string port)
		{
			Find<TextBox>(form, "editHost").Text = host;
			Find<TextBox>(form, "editPort").Text = port;
			Find<Button>(form, "btnHostAdd").PerformClick();
		}

		static void SetTag(Form form, string tag, string value)
		{
			Find<ComboBox>(form, "comboTag").SelectedItem = tag;
			Find<TextBox>(form, "editValue").Text = value;
			Find<Button>(form, "btnSetParamValue").PerformClick();
		}

		int IdOf(string name)
		{
			// After the call, ids holds an object[] of int connection ids.
			object ids = 0;
			Assert.True(MainForm.sec_GetConnectionsList(ref ids));
			// Single fails the test when no connection, or more than one, has this name.
			return ((object[])ids).Cast<int>().Single(id =>
			{
				object tag = "name", val = 0;
				MainForm.sec_GetParam(id, ref tag, ref val);
				return (string)val == name;
			});
		}

		static object Param(int id, string tag)
		{
			object name = tag, val = 0;
			Assert.True(MainForm.sec_GetParam(id, ref name, ref val));
			return val;
		}

		[Fact]
		public void StartShowsAnEmptyTreeAndAddedClientGetsItsFourLines()
		{
			Assert.Empty(Tree.Nodes);
			Assert.Empty(Log.Items);

			Add(form =>
			{
				// The host list is cleared first, so only the two hosts below are stored.
				Find<Button>(form, "btnHostDeleteAll").PerformClick();
				AddHost(form, "localhost", "5001");
				AddHost(form, "node2", "5002");
			});

			Assert.Equal(new[] { "Client_COM1" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
			// No link is ever made, so 0 of the 2 hosts count as connected, and the real port's
			// line shows its settings.
			Assert.Equal(new[] { "COM1 Real 9600,N,8,1", "Protocol: RAW Client", "Connected to 0 from 2", "Sent: 0 bytes / Received: 0 bytes" }, Lines("Client_COM1"));
		}

		[Fact]
		public void AddedServerOnAVirtualPortListensOnItsIncomingPort()
		{
			Add(form =>
			{
				Find<RadioButton>(form, "radioConnectionTypeServer").Checked = true;
				// Checking connectionPortType makes the port virtual, which the status reports as
				// Created once the connection is started.
				Find<CheckBox>(form, "connectionPortType").Checked = true;
				Find<TextBox>(form, "connectionNetworkIncomePort").Text = "6000";
				Find<RadioButton>(form, "radioConnectionProtocolTypeTelnet").Checked = true;
				// Tags set in the form are sent with the connection; 3 becomes the limit shown as
				// 0 / 3.
				SetTag(form, "protocol.maxconnections.value", "3");
				SetTag(form, "network.nagle.enable", "1");
			});

			Assert.Equal(new[] { "COM1 Virtual Created", "TELNET Server 6000 Listening", "Active connections: 0 / 3", "Sent: 0 bytes / Received: 0 bytes" }, Lines("Server_COM1"));
			Assert.Equal(1, Param(IdOf("Server_COM1"), "network.nagle.enable"));
		}

		[Fact]
		public void AddWithAnEmptyIncomingPortOrValueSendsTheRestAndStarts()
		{
			Add(form =>
			{
				Find<RadioButton>(form, "radioConnectionTypeUDP").Checked = true;
				Find<TextBox>(form, "connectionNetworkIncomePort").Text = "";
				// The empty incoming port and the empty tag value are skipped rather than sent, so
				// the start still succeeds and the tag keeps 7000.
				SetTag(form, "network.keepalive.timeout", "");
			});

			Assert.Empty(Log.Items);
			Assert.Equal("COM1 Real 9600,N,8,1", Lines("UDP client_COM1")[0]);
			Assert.Equal(7000, Param(IdOf("UDP client_COM1"), "network.keepalive.timeout"));
		}

		[Fact]
		public void AddOffersOnlyFreeComPortsAndNamesTheConnectionFromTypeAndPort()
		{
			Add(form => { });
			var form2 = new AddForm(main);
			form2.Show();
			var ports = Find<ComboBox>(form2, "connectionPortName");
			// COM1 is held by the first connection, so the offered list starts at COM2.
			Assert.Equal("COM2", ports.Items[0]);
			Assert.DoesNotContain("COM1", ports.Items.Cast<string>());
			Assert.Equal(255, ports.Items.Count);

			var name = Find<TextBox>(form2, "connectionName");
			// The name follows the type and the port, and changing either one rewrites it.
			Assert.Equal("Client_COM2", name.Text);
			Find<RadioButton>(form2, "radioConnectionTypeUDP").Checked = true;
			Assert.Equal("UDP client_COM2", name.Text);
			ports.SelectedItem = "COM7";
			Assert.Equal("UDP client_COM7", name.Text);
			Find<Button>(form2, "btnCancel").PerformClick();
			Assert.Equal(DialogResult.Cancel, form2.DialogResult);
		}

		[Fact]
		public void RefusedStartReachesTheLogAndLeavesNoConnection()
		{
			Add(form => { });
			Add(form =>
			{
				Find<RadioButton>(form, "radioConnectionTypeServer").Checked = true;
				// COM1 is typed in because the list leaves it out; the started client holds it, so
				// the start fails with code 7.
				Find<ComboBox>(form, "connectionPortName").Text = "COM1";
			});

			Assert.Equal(new[] { "sec_AddConnectionService failed - 7" }, Log.Items.Cast<string>());
			// The refused connection does not remain in the tree.
			Assert.Equal(new[] { "Client_COM1" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
		}

		[Fact]
		public void EditShowsTheStoredValuesAndAppliesChanges()
		{
			Add(form =>
			{
				Find<RadioButton>(form, "radioConnectionTypeUDP").Checked = true;
				AddHost(form, "node2", "5002");
				SetTag(form, "network.keepalive.timeout", "9000");
			});

			var edit = new EditForm(main, IdOf("UDP client_COM1"));
			edit.Show();
			Assert.Equal("UDP client_COM1", Find<TextBox>(edit, "connectionName").Text);
			Assert.Equal("COM1", Find<ComboBox>(edit, "connectionPortName").Text);
			Assert.True(Find<RadioButton>(edit, "radioConnectionTypeUDP").Checked);
			// The form stored 5001 as the incoming port even though the test set none.
			Assert.Equal("5001", Find<TextBox>(edit, "connectionNetworkIncomePort").Text);
			var hosts = Find<ListView>(edit, "listHosts").Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text);
			Assert.Equal(new[] { "node2:5002" }, hosts);
			Find<ComboBox>(edit, "comboTag").SelectedItem = "network.keepalive.timeout";
			Assert.Equal("9000", Find<TextBox>(edit, "editValue").Text);

			Find<TextBox>(edit, "connectionName").Text = "renamed";
			Find<TextBox>(edit, "connectionNetworkIncomePort").Text = "";
			// The empty value is ignored, and the second call then sets 7.
			SetTag(edit, "protocol.maxconnections.value", "");
			SetTag(edit, "protocol.maxconnections.value", "7");
			SetTag(edit, "network.nagle.enable", "1");
			Find<Button>(edit, "btnApply").PerformClick();
			Assert.Equal(DialogResult.OK, edit.DialogResult);
			main.RefreshTree();

			Assert.Equal(new[] { "renamed" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
			var id = IdOf("renamed");
			Assert.Equal(7, Param(id, "protocol.maxconnections.value"));
			Assert.Equal(1, Param(id, "network.nagle.enable"));
			// Clearing the incoming port leaves the stored 5001 in place.
			Assert.Equal(5001, Param(id, "network.incomeport.port"));
			Assert.Empty(Log.Items);
		}

		[Fact]
		public void DeleteRemovesTheSelectedConnectionAndDeleteAllTheRest()
		{
			Add(form => { });
			Add(form => { });
			Add(form => { });
			// Selecting one of a connection's child lines is enough for Delete to remove that
			// connection.
			Tree.SelectedNode = Tree.Nodes["Client_COM2"].Nodes[1];
			Find<Button>(main, "Delete").PerformClick();
			Assert.Equal(new[] { "Client_COM1", "Client_COM3" }, Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

			Find<Button>(main, "DeleteAll").PerformClick();
			Assert.Empty(Tree.Nodes);
			Assert.Empty(Log.Items);
		}

		[Fact]
		public void RefreshShowsWhatTheServiceHoldsAndCloseDisconnects()
		{
			Add(form => { });
			Tree.Nodes.Clear();
			Find<Button>(main, "Refresh").PerformClick();
			Assert.Single(Tree.Nodes);

			main.Close();
			object ids = 0;
			// Closing the form disconnects, so the next call fails with code 1, not connected.
			Assert.False(MainForm.sec_GetConnectionsList(ref ids));
			Assert.Equal(1, MainForm.sec_GetLastError());
		}
	}
}
