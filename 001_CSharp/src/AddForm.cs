/*
 * Lets the user define a new connection in a native library reached through P/Invoke, and creates
 * that connection when Apply is pressed. On load the form asks the library for the existing
 * connections and reads each one's port name. It then offers COM1 to COM256 minus those names and
 * picks defaults, and the change events from those defaults also fill in the connection name.
 * Radio and check changes enable or disable fields for each connection type, while the tag combo
 * and the Set button stage advanced values in m_connectionData. Apply creates the connection,
 * sends the visible fields and then every staged field with sec_SetParam, and last registers it
 * with sec_AddConnectionService, deleting it if that call fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CSharp
{
	public partial class AddForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These values must match the integers btnApply_Click computes: server 0, client 1, UDP 2.
		/// That int is cast to this enum and passed straight to sec_CreateConnection.
		/// </summary>
		public enum CONNECTION_TYPE : int
		{
			CONNECTION_TYPE_SERVER = 0,
			CONNECTION_TYPE_CLIENT,
			CONNECTION_TYPE_UDP
		}

		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern int sec_GetLastError();
		/// <summary>
		/// An object parameter marked UnmanagedType.Struct is marshalled as a COM VARIANT, so one
		/// signature carries strings, integers and object arrays alike. The ref lets the native
		/// side write a result back, as sec_GetConnectionsList and sec_GetParam do.
		/// </summary>
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_GetConnectionsList([MarshalAs(UnmanagedType.Struct)] ref object ids);
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_GetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref object tag, [MarshalAs(UnmanagedType.Struct)] ref object val);
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_SetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref object tag, [MarshalAs(UnmanagedType.Struct)] ref object val);
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_CreateConnection(CONNECTION_TYPE connectionType, ref int id);
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_DeleteConnection(long id);
		[DllImport("sec.dll", CharSet = CharSet.Unicode)]
		public static extern bool sec_AddConnectionService(long id);

		/// <summary>
		/// Upper bound of the generated port names. The load loop runs i from 1 through this value
		/// inclusive, giving COM1 to COM256.
		/// </summary>
		const int MAX_COM_PORTS = 256;

		bool bRet;
		/// <summary>
		/// Set by comboTag_SelectedIndexChanged, true for integer tags and false for string tags,
		/// and read by editValue_KeyPress and btnSetParamValue_Click. It starts false, so until the
		/// first tag change editValue accepts any key.
		/// </summary>
		bool isDigit;
		/// <summary>
		/// Owning main form, used for ShowError, for filling comboTag and for resetting
		/// m_connectionData.
		/// </summary>
		MainForm mf;
		/// <summary>
		/// Holds the advanced values that btnSetParamValue_Click stages and
		/// comboTag_SelectedIndexChanged shows. btnApply_Click sends every field of it to the new
		/// connection.
		/// </summary>
		MainForm.ConnectionData m_connectionData;

		public AddForm(MainForm mainForm)
		{
			mf = mainForm;
			InitializeComponent();
		}

		/// <summary>
		/// Runs when the form loads. It gathers the port names already in use, fills
		/// connectionPortName with the free ones, then sets defaults in an order that matters, as
		/// the steps below show.
		/// </summary>
		private void AddForm_Load(System.Object sender, System.EventArgs e)
		{
			List<object> lstConnectedPorts = new List<object>();
			// Starts as a boxed 0 and is replaced by the native call. The array test below runs
			// before the cast, and the loop expects each element to be a boxed int id.
			object ids = 0;
			if (sec_GetConnectionsList(ref ids))
			{
				if (ids != null && ids.GetType().IsArray)
				{
					object[] idsVal = (object[])ids;
					for (int i = 0; i < idsVal.Count(); ++i)
					{
						object tag = "port.name";
						object val = 0;
						bRet = sec_GetParam((int)idsVal[i], ref tag, ref val);
						// Each connection's port.name is kept as the object it came back as. The
						// cast to int above requires each id element to be a boxed int.
						lstConnectedPorts.Add(val);
					}
				}
			}
			else
			{
				// A failed list call is reported, but loading continues with an empty in-use list,
				// so all 256 names are offered.
				mf.ShowError("sec_GetConnectionsList");
			}
			// Builds COM1 through COM256 and skips any name equal to a port already used by an
			// existing connection. Example: if existing connections use COM1 and COM3, the list
			// begins COM2, COM4, COM5.
			for (int i = 1; i <= MAX_COM_PORTS; ++i)
			{
				string strComVal = "COM";
				strComVal += i.ToString();
				bool bAdd = true;
				for (int j = 0; j < lstConnectedPorts.Count; ++j)
				{
					// ToString is needed because each port name arrives as an object. Only an
					// exact, case-sensitive match under the current culture excludes the name.
					if (string.Compare(strComVal, lstConnectedPorts[j].ToString(), StringComparison.CurrentCulture) == 0)
					{
						bAdd = false;
					}
				}
				if (bAdd == true)
					connectionPortName.Items.Add(strComVal);
			}
			// Selecting index 0 raises SelectedIndexChanged, which calls BuildConnectionName while
			// no connection-type radio is checked yet, so for now the name is set to an empty
			// string.
			connectionPortName.SelectedIndex = 0;
			// Baudrate emulation only applies to a virtual port, and connectionPortType starts
			// unchecked. From here on connectionPortType_CheckedChanged keeps the two in step.
			connectionPortStrictedEnable.Enabled = false;
			// Checking Client raises its CheckedChanged, which rebuilds the name from the port
			// chosen above (for example Client_COM2) and applies the client enable state. This
			// step must come after the port selection, or the name would lack the port.
			radioConnectionTypeClient.Checked = true;
			// The default remote host and port are only prefilled in the edit boxes. Nothing
			// enters listHosts until Add is pressed.
			editHost.Text = "localhost";
			editPort.Text = "5001";
			connectionNetworkIncomePort.Text = "5001";
			// RAW starts checked, so one protocol radio is checked when btnApply_Click sends
			// protocol.type.
			radioConnectionProtocolTypeRAW.Checked = true;

			mf.SetComboboxTags(comboTag);
			// Gives the staged values their starting state before any Set press. btnApply_Click
			// sends whatever this leaves in the fields the user never sets.
			mf.ResetConnectionStruct(ref m_connectionData);
			// When the combo text already reads port.settings at this point, the staged settings
			// string is shown at once, without waiting for a selection change.
			if (comboTag.Text == "port.settings")
			{
				editValue.Text = m_connectionData.s_port_settings;
			}
		}

		/// <summary>
		/// Each if overwrites buildName, and only one radio is checked at a time, so the checked
		/// radio decides the prefix; with none checked the name becomes empty. A name the user
		/// typed is replaced whenever the type or the port changes. Example: UDP with COM5 gives
		/// UDP client_COM5.
		/// </summary>
		private void BuildConnectionName()
		{
			string buildName = "";
			if (radioConnectionTypeClient.Checked)
			{
				buildName = "Client_" + connectionPortName.Text;
			}
			if (radioConnectionTypeServer.Checked)
			{
				buildName = "Server_" + connectionPortName.Text;
			}
			if (radioConnectionTypeUDP.Checked)
			{
				buildName = "UDP client_" + connectionPortName.Text;
			}
			connectionName.Text = buildName;
		}

		/// <summary>
		/// None of the three type handlers tests Checked, so each runs both when its radio gains
		/// the check and when it loses it. All three set the same enable flags, so the state left
		/// on screen comes from whichever handler is raised last. Client mode uses the remote host
		/// list and disables the incoming port.
		/// </summary>
		private void radioConnectionTypeClient_CheckedChanged(Object sender, EventArgs e)
		{
			BuildConnectionName();
			connectionNetworkIncomePort.Enabled = false;
			staticConnectionIncomePort.Enabled = false;
			editHost.Enabled = true;
			editPort.Enabled = true;
			btnHostAdd.Enabled = true;
			btnHostDelete.Enabled = true;
			btnHostDeleteAll.Enabled = true;
			staticConnectionNetworkHost.Enabled = true;
			listHosts.Enabled = true;
		}

		private void radioConnectionTypeServer_CheckedChanged(Object sender, EventArgs e)
		{
			BuildConnectionName();
			connectionNetworkIncomePort.Enabled = true;
			staticConnectionIncomePort.Enabled = true;
			// The label text differs by mode. The client handler does not change the text and only
			// disables the label.
			staticConnectionIncomePort.Text = "TCP port:";
			// A server takes no remote hosts, so the host fields and list are disabled. In the
			// same way, btnApply_Click sends network.host only for client and UDP.
			editHost.Enabled = false;
			editPort.Enabled = false;
			btnHostAdd.Enabled = false;
			btnHostDelete.Enabled = false;
			btnHostDeleteAll.Enabled = false;
			staticConnectionNetworkHost.Enabled = false;
			listHosts.Enabled = false;
		}

		private void radioConnectionTypeUDP_CheckedChanged(Object sender, EventArgs e)
		{
			BuildConnectionName();
			// UDP uses both the remote host list and the optional separate receive port.
			connectionNetworkIncomePort.Enabled = true;
			staticConnectionIncomePort.Enabled = true;
			staticConnectionIncomePort.Text = "Use different port to receive data:";
			editHost.Enabled = true;
			editPort.Enabled = true;
			btnHostAdd.Enabled = true;
			btnHostDelete.Enabled = true;
			btnHostDeleteAll.Enabled = true;
			staticConnectionNetworkHost.Enabled = true;
			listHosts.Enabled = true;
		}

		/// <summary>
		/// Baudrate emulation can be toggled only while the virtual port box is checked. Unchecking
		/// virtual disables the box but keeps its Checked value, and btnApply_Click reads that
		/// value only inside its virtual-port branch.
		/// </summary>
		private void connectionPortType_CheckedChanged(Object sender, EventArgs e)
		{
			if (connectionPortType.Checked)
			{
				connectionPortStrictedEnable.Enabled = true;
			}
			else
			{
				connectionPortStrictedEnable.Enabled = false;
			}
		}

		/// <summary>
		/// Any port change, including the first selection during load, replaces the connection
		/// name.
		/// </summary>
		private void connectionPortName_SelectedIndexChanged(Object sender, EventArgs e)
		{
			BuildConnectionName();
		}

		/// <summary>
		/// Adds one row with the host as item text and the port as subitem 1, which is the index
		/// btnApply_Click reads back. Duplicate rows are not checked. Both empty checks show the
		/// same message.
		/// </summary>
		private void btnHostAdd_Click(Object sender, EventArgs e)
		{
			// The check compares with an empty string, so host text made only of spaces passes and
			// is added.
			if (string.Compare("", editHost.Text, StringComparison.CurrentCulture) == 0)
			{
				System.Windows.Forms.MessageBox.Show("'Remote host name/port' field cannot be empty");
				return;
			}
			if (string.Compare("", editPort.Text, StringComparison.CurrentCulture) == 0)
			{
				System.Windows.Forms.MessageBox.Show("'Remote host name/port' field cannot be empty");
				return;
			}
			ListViewItem lslvi = listHosts.Items.Add(editHost.Text);
			lslvi.SubItems.Add(editPort.Text);
		}

		/// <summary>
		/// Removes the focused row, which can differ from the selected one. With no focused row,
		/// nothing happens.
		/// </summary>
		private void btnHostDelete_Click(Object sender, EventArgs e)
		{
			if (!object.ReferenceEquals(listHosts.FocusedItem, null))
			{
				listHosts.FocusedItem.Remove();
			}
		}

		private void btnHostDeleteAll_Click(Object sender, EventArgs e)
		{
			listHosts.Items.Clear();
		}

		/// <summary>
		/// Only digit keys and backspace reach the box, so btnApply_Click can convert the text
		/// with Convert.ToInt32.
		/// </summary>
		private void editPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Uses the same digit-and-backspace filter as editPort, so btnApply_Click can convert this
		/// box with Convert.ToInt32 when it is not empty.
		/// </summary>
		private void connectionNetworkIncomePort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Whether the filter applies depends on isDigit from the last tag selection: only digits
		/// for integer tags, any key for string tags such as port.settings.
		/// </summary>
		private void editValue_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (isDigit && !char.IsDigit(e.KeyChar) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Clears the box and assumes an integer tag, then matches the combo text against each
		/// known tag and shows its staged value from m_connectionData, not a value read from the
		/// library. String tags clear isDigit. An unknown tag leaves the box empty and digit-only.
		/// Example: choosing network.keepalive.timeout shows that staged int as text and allows
		/// only digits.
		/// </summary>
		private void comboTag_SelectedIndexChanged(object sender, EventArgs e)
		{
			editValue.Text = "";
			isDigit = true;
			if (string.Compare("port.settings", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_port_settings;
				isDigit = false;
			}
			if (string.Compare("port.sendmode.mode", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_port_sendmode_mode.ToString();
			}
			if (string.Compare("port.sendmode.param", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_port_sendmode_param.ToString();
			}
			if (string.Compare("protocol.access.read", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_access_read.ToString();
			}
			if (string.Compare("protocol.access.write", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_access_write.ToString();
			}
			if (string.Compare("protocol.paired.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_paired_enable.ToString();
			}
			if (string.Compare("protocol.telnet.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_telnet_dtr.ToString();
			}
			if (string.Compare("protocol.telnet.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_telnet_rts.ToString();
			}
			if (string.Compare("protocol.telnet.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_telnet_dcd.ToString();
			}
			if (string.Compare("protocol.reconnect.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_reconnect_enable.ToString();
			}
			if (string.Compare("protocol.reconnect.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_reconnect_timeout.ToString();
			}
			if (string.Compare("protocol.portopencondition.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_portopencondition_enable.ToString();
			}
			if (string.Compare("protocol.maxconnections.value", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_maxconnections_value.ToString();
			}
			if (string.Compare("protocol.dynamic.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_protocol_dynamic_enable.ToString();
			}
			if (string.Compare("network.nagle.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_nagle_enable.ToString();
			}
			if (string.Compare("network.keepalive.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_keepalive_enable.ToString();
			}
			if (string.Compare("network.keepalive.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_keepalive_timeout.ToString();
			}
			if (string.Compare("network.keepalive.noreply", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_keepalive_noreply.ToString();
			}
			if (string.Compare("network.break.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_break_enable.ToString();
			}
			if (string.Compare("network.break.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_network_break_timeout.ToString();
			}
			if (string.Compare("security.auth.dll", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_security_auth_dll;
				isDigit = false;
			}
			if (string.Compare("security.auth.pwd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_security_auth_pwd;
				isDigit = false;
			}
			if (string.Compare("security.auth.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_security_auth_enable.ToString();
			}
			if (string.Compare("security.crypt.dll", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_security_crypt_dll;
				isDigit = false;
			}
			if (string.Compare("security.crypt.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_security_crypt_enable.ToString();
			}
			if (string.Compare("proxy.type", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_proxy_type;
				isDigit = false;
			}
			if (string.Compare("proxy.dns", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_proxy_dns.ToString();
			}
			if (string.Compare("proxy.host.name", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_proxy_host_name;
				isDigit = false;
			}
			if (string.Compare("proxy.host.port", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_proxy_host_port.ToString();
			}
			if (string.Compare("proxy.auth.user", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_proxy_auth_user;
				isDigit = false;
			}
			if (string.Compare("proxy.auth.pwd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.s_proxy_auth_pwd;
				isDigit = false;
			}
			if (string.Compare("ctrlsconn.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrlsconn_dtr.ToString();
			}
			if (string.Compare("ctrlsconn.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrlsconn_rts.ToString();
			}
			if (string.Compare("ctrlsconn.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrlsconn_dcd.ToString();
			}
			if (string.Compare("ctrldisconn.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrldisconn_dtr.ToString();
			}
			if (string.Compare("ctrldisconn.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrldisconn_rts.ToString();
			}
			if (string.Compare("ctrldisconn.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				editValue.Text = m_connectionData.i_ctrldisconn_dcd.ToString();
			}
		}

		/// <summary>
		/// Stores editValue into the struct field for the current tag only. Switching tags without
		/// pressing Set discards the typed text. Integer tags are parsed with Convert.ToInt32, and
		/// keep their staged value when the box is empty; string tags are stored as typed.
		/// </summary>
		private void btnSetParamValue_Click(object sender, EventArgs e)
		{
			// Without this guard, Convert.ToInt32 would get an empty string and throw
			// FormatException. A digit string beyond int range, such as 3000000000, still throws
			// OverflowException in the conversions below.
			if (isDigit && editValue.Text.Length == 0)
				return;
			// Each tag is matched against the same literal as in comboTag_SelectedIndexChanged. If
			// a tag were spelled differently in one of the two methods, showing and storing would
			// use different fields, so both lists must be changed together.
			if (string.Compare("port.settings", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_port_settings = editValue.Text;
			}
			if (string.Compare("port.sendmode.mode", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_port_sendmode_mode = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("port.sendmode.param", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_port_sendmode_param = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.access.read", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_access_read = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.access.write", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_access_write = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.paired.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_paired_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.telnet.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_telnet_dtr = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.telnet.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_telnet_rts = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.telnet.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_telnet_dcd = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.reconnect.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_reconnect_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.reconnect.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_reconnect_timeout = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.portopencondition.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_portopencondition_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.maxconnections.value", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_maxconnections_value = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("protocol.dynamic.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_protocol_dynamic_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.nagle.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_nagle_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.keepalive.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_keepalive_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.keepalive.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_keepalive_timeout = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.keepalive.noreply", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_keepalive_noreply = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.break.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_break_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("network.break.timeout", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_network_break_timeout = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("security.auth.dll", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_security_auth_dll = editValue.Text;
			}
			if (string.Compare("security.auth.pwd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_security_auth_pwd = editValue.Text;
			}
			if (string.Compare("security.auth.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_security_auth_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("security.crypt.dll", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_security_crypt_dll = editValue.Text;
			}
			if (string.Compare("security.crypt.enable", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_security_crypt_enable = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("proxy.type", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_proxy_type = editValue.Text;
			}
			if (string.Compare("proxy.dns", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_proxy_dns = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("proxy.host.name", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_proxy_host_name = editValue.Text;
			}
			if (string.Compare("proxy.host.port", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_proxy_host_port = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("proxy.auth.user", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_proxy_auth_user = editValue.Text;
			}
			if (string.Compare("proxy.auth.pwd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.s_proxy_auth_pwd = editValue.Text;
			}
			if (string.Compare("ctrlsconn.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrlsconn_dtr = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("ctrlsconn.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrlsconn_rts = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("ctrlsconn.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrlsconn_dcd = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("ctrldisconn.dtr", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrldisconn_dtr = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("ctrldisconn.rts", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrldisconn_rts = Convert.ToInt32(editValue.Text);
			}
			if (string.Compare("ctrldisconn.dcd", comboTag.Text, StringComparison.CurrentCulture) == 0)
			{
				m_connectionData.i_ctrldisconn_dcd = Convert.ToInt32(editValue.Text);
			}
		}

		/// <summary>
		/// Closing with Cancel creates no connection, and the values staged in m_connectionData are
		/// dropped with the form.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The steps run in a fixed order: create the connection, send its parameters by tag, then
		/// register the service, which comes after every parameter call. If sec_CreateConnection
		/// fails, all parameter calls are skipped.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			// The value stays -1 only when no type radio is checked, and load checks Client, so
			// one type radio is checked from then on.
			int iContype = -1;
			int newConnectionId = -1;
			// These integers match CONNECTION_TYPE: client 1, server 0, UDP 2.
			if (radioConnectionTypeClient.Checked)
			{
				iContype = 1;
			}
			if (radioConnectionTypeServer.Checked)
			{
				iContype = 0;
			}
			if (radioConnectionTypeUDP.Checked)
			{
				iContype = 2;
			}
			// The id of the new connection comes back here, and every later call addresses it.
			if (sec_CreateConnection((CONNECTION_TYPE)iContype, ref newConnectionId))
			{
				object tag = 0;
				object val = 0;
				tag = "name";
				val = connectionName.Text;
				// The name and port come from the visible fields and are sent for every connection
				// type.
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "port.name";
				val = connectionPortName.Text;
				sec_SetParam(newConnectionId, ref tag, ref val);
				// port.type and port.stricted.enable are sent only for a virtual port; otherwise
				// neither tag is sent.
				if (connectionPortType.Checked)
				{
					tag = "port.type";
					val = "Virtual";
					sec_SetParam(newConnectionId, ref tag, ref val);
					if (connectionPortStrictedEnable.Checked)
					{
						tag = "port.stricted.enable";
						// Sent as a boxed int 1 when checked. An unchecked box sends nothing
						// rather than 0.
						val = 1;
						sec_SetParam(newConnectionId, ref tag, ref val);
					}
				}
				// An empty box sends no incoming port, as an empty host list sends no hosts.
				if ((radioConnectionTypeServer.Checked || radioConnectionTypeUDP.Checked) && connectionNetworkIncomePort.Text.Length > 0)
				{
					tag = "network.incomeport.port";
					// The key filter leaves only digits here, but digits beyond int range make
					// Convert.ToInt32 throw OverflowException.
					val = Convert.ToInt32(connectionNetworkIncomePort.Text);
					sec_SetParam(newConnectionId, ref tag, ref val);
				}
				if (radioConnectionTypeClient.Checked || radioConnectionTypeUDP.Checked)
				{
					// Hosts are sent as one array of two-element arrays, host text first, then the
					// port as an int. Example: rows localhost 5001 and hostB 5002 give
					// [[localhost, 5001], [hostB, 5002]].
					if (listHosts.Items.Count > 0)
					{
						object[] networkhosts = new object[listHosts.Items.Count];
						// i runs from 1 to Count and every access uses i - 1, so indices 0 to
						// Count - 1 are filled in list order.
						for (int i = 1; i <= listHosts.Items.Count; ++i)
						{
							object[] currentHost = new object[2];
							currentHost[0] = listHosts.Items[i - 1].Text;
							currentHost[1] = Convert.ToInt32(listHosts.Items[i - 1].SubItems[1].Text);
							networkhosts[i - 1] = currentHost;
						}
						tag = "network.host";
						val = networkhosts;
						sec_SetParam(newConnectionId, ref tag, ref val);
					}
				}
				// Exactly one of the two protocol radios is checked after load, so protocol.type
				// is sent once.
				if (radioConnectionProtocolTypeRAW.Checked)
				{
					tag = "protocol.type";
					val = "RAW";
					sec_SetParam(newConnectionId, ref tag, ref val);
				}
				if (radioConnectionProtocolTypeTelnet.Checked)
				{
					tag = "protocol.type";
					val = "TELNET";
					sec_SetParam(newConnectionId, ref tag, ref val);
				}

				// Every staged field is sent, whether the user set it or not, so untouched fields
				// carry the values ResetConnectionStruct gave them. The bool result of each
				// sec_SetParam call here is not read.
				tag = "port.sendmode.mode";
				val = m_connectionData.i_port_sendmode_mode;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "port.sendmode.param";
				val = m_connectionData.i_port_sendmode_param;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "port.settings";
				val = m_connectionData.s_port_settings;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.access.read";
				val = m_connectionData.i_protocol_access_read;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.access.write";
				val = m_connectionData.i_protocol_access_write;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.maxconnections.value";
				val = m_connectionData.i_protocol_maxconnections_value;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.paired.enable";
				val = m_connectionData.i_protocol_paired_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.portopencondition.enable";
				val = m_connectionData.i_protocol_portopencondition_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.reconnect.enable";
				val = m_connectionData.i_protocol_reconnect_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.reconnect.timeout";
				val = m_connectionData.i_protocol_reconnect_timeout;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.telnet.dtr";
				val = m_connectionData.i_protocol_telnet_dtr;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.telnet.rts";
				val = m_connectionData.i_protocol_telnet_rts;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.telnet.dcd";
				val = m_connectionData.i_protocol_telnet_dcd;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "protocol.dynamic.enable";
				val = m_connectionData.i_protocol_dynamic_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.nagle.enable";
				val = m_connectionData.i_network_nagle_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.keepalive.enable";
				val = m_connectionData.i_network_keepalive_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.keepalive.noreply";
				val = m_connectionData.i_network_keepalive_noreply;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.keepalive.timeout";
				val = m_connectionData.i_network_keepalive_timeout;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.break.enable";
				val = m_connectionData.i_network_break_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "network.break.timeout";
				val = m_connectionData.i_network_break_timeout;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "security.auth.enable";
				val = m_connectionData.i_security_auth_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "security.auth.dll";
				val = m_connectionData.s_security_auth_dll;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "security.auth.pwd";
				val = m_connectionData.s_security_auth_pwd;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "security.crypt.enable";
				val = m_connectionData.i_security_crypt_enable;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "security.crypt.dll";
				val = m_connectionData.s_security_crypt_dll;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.dns";
				val = m_connectionData.i_proxy_dns;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.host.port";
				val = m_connectionData.i_proxy_host_port;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.type";
				val = m_connectionData.s_proxy_type;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.host.name";
				val = m_connectionData.s_proxy_host_name;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.auth.user";
				val = m_connectionData.s_proxy_auth_user;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "proxy.auth.pwd";
				val = m_connectionData.s_proxy_auth_pwd;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrlsconn.dcd";
				val = m_connectionData.i_ctrlsconn_dcd;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrlsconn.dtr";
				val = m_connectionData.i_ctrlsconn_dtr;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrlsconn.rts";
				val = m_connectionData.i_ctrlsconn_rts;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrldisconn.dcd";
				val = m_connectionData.i_ctrldisconn_dcd;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrldisconn.dtr";
				val = m_connectionData.i_ctrldisconn_dtr;
				sec_SetParam(newConnectionId, ref tag, ref val);
				tag = "ctrldisconn.rts";
				val = m_connectionData.i_ctrldisconn_rts;
				sec_SetParam(newConnectionId, ref tag, ref val);

				// Registration is the last step. If it fails, the error is shown and the new
				// connection is deleted, so it is not left configured but unregistered.
				if (!sec_AddConnectionService(newConnectionId))
				{
					mf.ShowError("sec_AddConnectionService");
					sec_DeleteConnection(newConnectionId);
				}
			}
			else
			{
				mf.ShowError("sec_CreateConnection");
			}
			// Every path through this method ends here, including both error branches, so an OK
			// result on its own does not mean a connection was added.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

	}
}
