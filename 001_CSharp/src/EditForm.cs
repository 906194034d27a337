/*
 * Edits one existing connection held by a native library: settings are read with sec_GetParam when
 * the form loads and written back with sec_SetParam when Apply is pressed. EditForm_Load fills the
 * serial-port list and locks the connection type. It lays out the type-dependent controls through
 * the SetConnectionType methods, then LoadConnectionSettings copies the advanced tags into
 * m_connectionData. While the form is open, comboTag and the Set button move values only between
 * editValue and m_connectionData, and the host list and main controls change only on screen. Apply
 * writes the main controls, the host list and each advanced tag that LoadConnectionSettings reads,
 * then calls sec_ApplyConnection and closes with OK; Cancel closes without any write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CSharp
{
	//
	//	  Edit connection form
	//
	public partial class EditForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Upper bound of the COMn names offered at load. The combo box gets COM1 through COM256,
		/// minus the ones already used by a connection.
		/// </summary>
		private const int MAX_COM_PORTS = 256;
		//===============================================================
		//		Connection type constants
		//===============================================================
		public enum CONNECTION_TYPE
		{
			/// <summary>
			/// Declared without explicit values, so SERVER is 0, CLIENT is 1 and UDP is 2.
			/// EditForm_Load casts the library's "type" value to this enum, so this order decides
			/// which SetConnectionType method a returned number selects.
			/// </summary>
			CONNECTION_TYPE_SERVER, // a member of CONNECTION_TYPE enumeration
			CONNECTION_TYPE_CLIENT, // a member of CONNECTION_TYPE enumeration
			CONNECTION_TYPE_UDP     // a member of CONNECTION_TYPE enumeration
		}
	
		#region FILE SCEMULATOR_DLL.CS

		[DllImport("sec.dll", CharSet = CharSet.Unicode)] public static extern int sec_GetLastError();
		/// <summary>
		/// Tag and value parameters are object passed by ref with UnmanagedType.Struct, so they are
		/// marshalled as COM VARIANTs and the library can write a result back into the same
		/// variable.
		/// </summary>
		[DllImport("sec.dll", CharSet = CharSet.Unicode)] public static extern Boolean sec_GetConnectionsList([MarshalAs(UnmanagedType.Struct)] ref object  ids);
		/// <summary>
		/// Reads one tag of one connection. The tag name goes in as a string and val comes back as
		/// whatever the tag holds: a string, a number or a nested array for the host list.
		/// </summary>
		[DllImport("sec.dll", CharSet = CharSet.Unicode)] public static extern Boolean sec_GetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref object tag, [MarshalAs(UnmanagedType.Struct)] ref object val);
		/// <summary>
		/// Writes one tag. This form passes a name string in tag, and a string, a boxed Int32 or an
		/// array of pairs in val.
		/// </summary>
		[DllImport("sec.dll", CharSet = CharSet.Unicode)] public static extern Boolean sec_SetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref object tag, [MarshalAs(UnmanagedType.Struct)] ref object val);
		/// <summary>
		/// Called only from btnApply_Click, after all of that handler's sec_SetParam calls for the
		/// same id.
		/// </summary>
		[DllImport("sec.dll", CharSet = CharSet.Unicode)] public static extern Boolean sec_ApplyConnection(long  id);
		#endregion

		//===============================================================
		//		Globals  
		//===============================================================
		Boolean bRet = false;
		/// <summary>
		/// True while comboTag shows a numeric tag. In that state editValue_KeyPress lets only
		/// digits and backspace through, and btnSetParamValue_Click ignores an empty box. It starts
		/// false, so before any tag is chosen the box accepts any character.
		/// </summary>
		Boolean isDigit = false;
		MainForm mf;                             // instance of the main window
		/// <summary>
		/// Filled with defaults by mf.ResetConnectionStruct and overwritten by
		/// LoadConnectionSettings for each tag the library returns. The Set button edits it, and
		/// Apply writes all of it out.
		/// </summary>
		MainForm.ConnectionData m_connectionData;// structure for the advanced connection settings
		/// <summary>
		/// Every library call in this form targets this id; the constructor replaces the -1.
		/// </summary>
		int id = -1;                             // connection id

		/// <summary>
		/// The caller passes the id of an existing connection. All reads in EditForm_Load and all
		/// writes in btnApply_Click use it.
		/// </summary>
		public EditForm(MainForm mainform, int connectionID)
		{		
			mf = mainform;
			id = connectionID ;
			InitializeComponent();
		}
		
		//===============================================================
		//		We need to place all available COM ports 
		//    in the ComboBox at form loading 
		//===============================================================
		private void EditForm_Load(object sender, EventArgs e)
		{
			// tag and ids are object so they can go by ref as VARIANTs. ids is reused further down
			// as the value holder for several single-value reads, so its type changes from read to
			// read.
			object tag = "";
			List<object> list_vals = new List<object>();

			object ids = 0 ;
			// Gathers the port name of every existing connection first, so those ports can be left
			// out of the COM list built below.
			if(sec_GetConnectionsList(ref ids))//get connection ids 
			{ 
				// A result that is null or not an array leaves list_vals empty, so every name from
				// COM1 to COM256 is offered.
				if(ids!=null && ids.GetType().IsArray)
				{
					//loop over the variant array containing connections id's
					for(Int32 i=0;i<((object[])ids).Count<object>(); i++)
					{
						// port_name starts as 0. Whatever it holds after the call is added to the
						// list, whether or not the read succeeded.
						object port_name=0;
						tag   ="port.name";
						bRet=sec_GetParam((int) (((object[])ids)[i]), ref tag, ref port_name);//get each port/com_name 
						list_vals.Add(port_name);//...and push it into the list
					}
				}
			}
			else
			{
				// After the error message, the COM list below is still built, only with no names
				// excluded.
				mf.ShowError("sec_GetConnectionsList");
			}

  			//
			//   Comboboxex initialization
			// 
			for (Int32 i = 1; i <= MAX_COM_PORTS; i++)
			{
				// Builds COM1..COM256 and drops any name equal to a port already in use. For
				// example, with connections on COM3 and COM7 the list runs COM1, COM2, COM4, COM5,
				// COM6, COM8 and so on.
				string com="COM";
				com+=i;
				bool add=true;
				for (Int32 j = 0; j<list_vals.Count; j++)
				{
					// A culture-aware compare is also case-sensitive, so a stored "com3" would not
					// exclude COM3.
					if(string.Compare(com,list_vals[j].ToString(),StringComparison.CurrentCulture)==0)
						add=false;
				}
				//fill combobox
				if(add)
					connectionPortName.Items.Add(com);
			}
			// Stays disabled unless the port-type lookup below finds a virtual port with the
			// baudrate option on.
			connectionPortStrictedEnable.Enabled=false;

			// comboTag_SelectedIndexChanged and btnSetParamValue_Click match the chosen text
			// against fixed tag strings. A name put into comboTag here is editable only if it is
			// spelled exactly as in those handlers.
			mf.SetComboboxTags(comboTag);
			
			//Load default connection settings first 
			mf.ResetConnectionStruct(ref m_connectionData);

			//We cannot change of the connection type inside the edit connection form 
			radioConnectionTypeClient.Enabled=false;
			radioConnectionTypeServer.Enabled=false;
			radioConnectionTypeUDP.Enabled=false;
			// If this read fails, no type radio is checked and no SetConnectionType method runs,
			// so all controls keep their designer state.
			tag = "type";
			if(sec_GetParam(id, ref tag, ref ids))
			{
				// Each value maps to one setter; for example, a returned 1 is
				// CONNECTION_TYPE_CLIENT and calls SetConnectionTypeClient. A value outside 0..2
				// matches none of the three.
				if((CONNECTION_TYPE)ids == CONNECTION_TYPE.CONNECTION_TYPE_CLIENT) SetConnectionTypeClient();
				if((CONNECTION_TYPE)ids == CONNECTION_TYPE.CONNECTION_TYPE_SERVER) SetConnectionTypeServer();
				if((CONNECTION_TYPE)ids == CONNECTION_TYPE.CONNECTION_TYPE_UDP) 	  SetConnectionTypeUDP();
			}

			//Loading port name
			tag   = "port.name";
			bRet=sec_GetParam(id, ref tag, ref ids);
			// The connection's own port was filtered out of the COM list above because it is in
			// use. It is put back at index 0 and selected, so the combo shows the current port.
			connectionPortName.Items.Insert(0,ids);
			connectionPortName.SelectedIndex=0;
			//Loading connection name
			tag   = "name";
			bRet=sec_GetParam(id, ref tag, ref ids);
			connectionName.Text=ids.ToString();
			//Loading port type
			tag   = "port.type";
			// Only the exact text "Virtual" checks the box. Any other port type, including an
			// empty string, leaves it unchecked.
			if (sec_GetParam(id, ref tag , ref ids))
			{ 
				//if connectionPortType= virtual
				if (string.Compare(ids.ToString(),"Virtual",StringComparison.CurrentCulture)==0)
				{
					// Setting Checked raises connectionPortType_CheckedChanged, which enables the
					// baudrate box. The stricted read below then sets Enabled explicitly, so its
					// result wins over the handler.
					connectionPortType.Checked=true; 
					//if connectionPortStrictedEnable
					tag = "port.stricted.enable";
					if (sec_GetParam(id, ref tag , ref ids))
					{ 
						// ids.Equals(1) is true only for a boxed Int32 equal to 1. A 1 returned as
						// another numeric type, such as a short, takes the else branch.
						if(ids.Equals(1))//stricted.enable==TRUE
						{
							connectionPortStrictedEnable.Checked=true;
							connectionPortStrictedEnable.Enabled=true;
						}
						else//stricted.enable==FALSE
                        {
							connectionPortStrictedEnable.Checked=false;
							connectionPortStrictedEnable.Enabled=false;
						}
					}
				}//end if
			}

			//Loading network host
			if(radioConnectionTypeServer.Checked || radioConnectionTypeUDP.Checked)
			{
				// Server and UDP connections have an incoming port. UDP also falls into the
				// host-list branch below, so it loads both.
				tag = "network.incomeport.port";
				if(sec_GetParam(id, ref tag, ref ids))
				{
					connectionNetworkIncomePort.Text=ids.ToString();
				}
			}
			// Client and UDP connections carry a list of remote hosts.
			if (radioConnectionTypeClient.Checked || radioConnectionTypeUDP.Checked)
			{
				tag = "network.host";
				if(sec_GetParam(id, ref tag , ref ids))
				{
					// network.host comes back as an array of pairs, each itself an object[] of
					// host then port. For example, {{"a", 23}} gives one row with a in the host
					// column and 23 in the port column.
					if(ids!=null && ids.GetType().IsArray)
					{
						object[] arData = (object[])ids;
						// Walks the outer array from GetLowerBound to GetUpperBound; an empty
						// array adds no rows.
						for (Int32 i = arData.GetLowerBound(0); i <= arData.GetUpperBound(0); i++)
						{
							object[] idata = (object[])arData[i];
							// The host is the row text and the port is the first sub-item, the
							// same layout btnApply_Click reads back when it rebuilds the array.
							ListViewItem n = listHosts.Items.Add(idata[0].ToString());
							n.SubItems.Add(idata[1].ToString());
						}
					}
				}
			}
			//Loading connection protocol  type
			tag = "protocol.type";
			// If the value is neither RAW nor TELNET, both radios stay unchecked, and Apply then
			// writes no protocol.type.
			if(sec_GetParam(id, ref tag , ref ids))
			{
				//check whether the protocol is RAW or TELNET
				if(string.Compare(ids.ToString(),"RAW",StringComparison.CurrentCulture)==0)
					radioConnectionProtocolTypeRAW.Checked=true; 
				if(string.Compare(ids.ToString(),"TELNET",StringComparison.CurrentCulture)==0)
					radioConnectionProtocolTypeTelnet.Checked=true; 
			}
		 
			// Runs last, after ResetConnectionStruct has put defaults into m_connectionData, so
			// any tag whose read fails keeps its default value.
			LoadConnectionSettings();

		}

		
		/// <summary>
		/// Client layout: the remote host list and its buttons are on, and the incoming port is
		/// off. The incoming-port label keeps its designer text.
		/// </summary>
		private void SetConnectionTypeClient()
		{
			radioConnectionTypeClient.Checked=true; 
			connectionNetworkIncomePort.Enabled=false;
			staticConnectionIncomePort.Enabled=false;
			editHost.Enabled=true;
			editPort.Enabled=true;
			btnHostAdd.Enabled=true;
			btnHostDelete.Enabled=true;
			btnHostDeleteAll.Enabled=true;
			staticConnectionNetworkHost.Enabled=true;
			listHosts.Enabled=true;
		}
		/// <summary>
		/// Server layout: the incoming port is on with its label set to a TCP port, and every
		/// remote-host control is off.
		/// </summary>
		private void SetConnectionTypeServer()
		{
			radioConnectionTypeServer.Checked=true; 
			connectionNetworkIncomePort.Enabled=true;
			staticConnectionIncomePort.Enabled=true;
			staticConnectionIncomePort.Text="TCP port:";
			editHost.Enabled=false;
			editPort.Enabled=false;
			btnHostAdd.Enabled=false;
			btnHostDelete.Enabled=false;
			btnHostDeleteAll.Enabled=false;
			staticConnectionNetworkHost.Enabled=false;
			listHosts.Enabled=false;
		}
		/// <summary>
		/// UDP layout: both the incoming port and the remote host list are on. The label asks for a
		/// separate port to receive data on.
		/// </summary>
		private void SetConnectionTypeUDP()
		{
			radioConnectionTypeUDP.Checked=true; 
			connectionNetworkIncomePort.Enabled=true;
			staticConnectionIncomePort.Enabled=true;
			staticConnectionIncomePort.Text="Use different port to receive data:";
			editHost.Enabled=true;
			editPort.Enabled=true;
			btnHostAdd.Enabled=true;
			btnHostDelete.Enabled=true;
			btnHostDeleteAll.Enabled=true;
			staticConnectionNetworkHost.Enabled=true;
			listHosts.Enabled=true;
		}
		/// <summary>
		/// Copies each advanced tag from the library into m_connectionData, one sec_GetParam per
		/// tag. A failed read leaves that field unchanged.
		/// </summary>
		private void LoadConnectionSettings()
		{
			// val is reused for every read and copied only when the call returns true.
			object tag = 0;
			object val = 0;
			tag = "port.settings";
    		if (sec_GetParam(id, ref tag, ref val))
			{
				// port.settings is the only tag also pushed straight to the screen: if comboTag
				// already shows it, the edit box is refreshed too.
				m_connectionData.s_port_settings=val.ToString();
				if (comboTag.Text=="port.settings")
                {
					editValue.Text=m_connectionData.s_port_settings;
    			}
			}
			tag = "port.sendmode.mode";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_port_sendmode_mode=(Int32)val;
			tag = "port.sendmode.param";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_port_sendmode_param=(Int32)val;
			tag = "protocol.access.read";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_access_read=(Int32)val;
			tag = "protocol.access.write";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_access_write=(Int32)val;
			tag = "protocol.paired.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_paired_enable=(Int32)val;
			tag = "protocol.telnet.dtr";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_telnet_dtr=(Int32)val;
			tag = "protocol.telnet.rts";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_telnet_rts=(Int32)val;
			tag = "protocol.telnet.dcd";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_telnet_dcd=(Int32)val;
			tag = "protocol.reconnect.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_reconnect_enable=(Int32)val;
			tag = "protocol.reconnect.timeout";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_reconnect_timeout=(Int32)val;
			tag = "protocol.portopencondition.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_portopencondition_enable=(Int32)val;
			tag = "protocol.maxconnections.value";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_maxconnections_value=(Int32)val;
			tag = "protocol.dynamic.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_protocol_dynamic_enable=(Int32)val;
			tag = "network.nagle.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_nagle_enable=(Int32)val;
			tag = "network.keepalive.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_keepalive_enable=(Int32)val;
			tag = "network.keepalive.timeout";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_keepalive_timeout=(Int32)val;
			tag = "network.keepalive.noreply";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_keepalive_noreply=(Int32)val;
			tag = "network.break.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_break_enable=(Int32)val;
			tag = "network.break.timeout";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_network_break_timeout=(Int32)val;
			tag = "security.auth.dll";
    		// String tags go through ToString, so any returned value type is accepted for them.
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_security_auth_dll=val.ToString();
			tag = "security.auth.pwd";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_security_auth_pwd=val.ToString();
			tag = "security.auth.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_security_auth_enable=(Int32)val;
			tag = "security.crypt.dll";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_security_crypt_dll=val.ToString();
			tag = "security.crypt.enable";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_security_crypt_enable=(Int32)val;
			tag = "proxy.type";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_proxy_type=val.ToString();
			tag = "proxy.dns";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_proxy_dns=(Int32)val;
			tag = "proxy.host.name";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_proxy_host_name=val.ToString();
			tag = "proxy.host.port";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_proxy_host_port=(Int32)val;
			tag = "proxy.auth.user";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_proxy_auth_user=val.ToString();
			tag = "proxy.auth.pwd";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.s_proxy_auth_pwd=val.ToString();
			tag = "ctrlsconn.dtr";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrlsconn_dtr=(Int32)val;
			tag = "ctrlsconn.rts";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrlsconn_rts=(Int32)val;
			tag = "ctrlsconn.dcd";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrlsconn_dcd=(Int32)val;
			tag = "ctrldisconn.dtr";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrldisconn_dtr=(Int32)val;
			tag = "ctrldisconn.rts";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrldisconn_rts=(Int32)val;
			tag = "ctrldisconn.dcd";
    		if (sec_GetParam(id, ref tag, ref val))
				m_connectionData.i_ctrldisconn_dcd=(Int32)val;
			
		}
		/// <summary>
		/// Makes a default name from the connection type and the selected port; for example, a
		/// server on COM5 gives Server_COM5. With no type radio checked, the name becomes empty.
		/// </summary>
		private void BuildConnectionName()
		{
			string cName="";
			if(radioConnectionTypeClient.Checked)
			{
				cName = "Client_" + connectionPortName.Text;
			}
			if(radioConnectionTypeServer.Checked)
			{
				cName = "Server_" + connectionPortName.Text;
			}
			if(radioConnectionTypeUDP.Checked)
			{
				cName = "UDP client_" + connectionPortName.Text;
			}
			connectionName.Text=cName;
		}

		/// <summary>
		/// Keeps the baudrate box usable only while the port is marked virtual. Unchecking greys it
		/// out but keeps its Checked state, and Apply then skips port.stricted.enable.
		/// </summary>
		private void connectionPortType_CheckedChanged(object sender, EventArgs e)
		{
			if(connectionPortType.Checked)
			{
				connectionPortStrictedEnable.Enabled=true;
			}
			else
			{
				connectionPortStrictedEnable.Enabled=false;
			}
		}

		private void connectionPortName_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Appends one row with the host and port text. Both boxes must be non-empty, and no
		/// duplicate check is made, so the same pair can be added twice.
		/// </summary>
		private void btnHostAdd_Click(object sender, EventArgs e)
		{
			if(string.Compare("",editHost.Text,StringComparison.CurrentCulture)==0)
			{
				MessageBox.Show("'Remote host name/port' field cannot be empty"); 
				return;
			}
			if(string.Compare("",editPort.Text,StringComparison.CurrentCulture)==0)
			{
				MessageBox.Show("'Remote host name/port' field cannot be empty"); 
				return;
			}
			ListViewItem n = listHosts.Items.Add(editHost.Text);
			n.SubItems.Add(editPort.Text);
		}
		/// <summary>
		/// Removes the focused row; when no item has focus, nothing happens.
		/// </summary>
		private void btnHostDelete_Click(object sender, EventArgs e)
		{
			if(listHosts.FocusedItem!=null)
				listHosts.FocusedItem.Remove();
		}
		/// <summary>
		/// Empties the list on screen only. Apply skips an empty list, so no network.host is
		/// written and the library keeps its earlier hosts.
		/// </summary>
		private void btnHostDeleteAll_Click(object sender, EventArgs e)
		{
			listHosts.Items.Clear();
		}
		/// <summary>
		/// Swallows every key press whose character is neither a digit nor backspace.
		/// </summary>
		private void editPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!(Char.IsDigit(e.KeyChar)) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// Same digit-and-backspace filter as editPort_KeyPress, applied to the incoming port box.
		/// </summary>
		private void connectionNetworkIncomePort_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!(Char.IsDigit(e.KeyChar)) && e.KeyChar != '\b')
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// Filters like the port boxes only while isDigit is set, so text tags such as
		/// proxy.host.name accept any character.
		/// </summary>
		private void editValue_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (isDigit)
			{
				if (!(Char.IsDigit(e.KeyChar)) && e.KeyChar != '\b')
				{
					e.Handled = true;
				}
			}
		}
		/// <summary>
		/// Shows the m_connectionData value for the chosen tag and sets isDigit for
		/// editValue_KeyPress and the Set button. Every tag starts as numeric, and only the string
		/// tags switch isDigit back off.
		/// </summary>
		private void comboTag_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The box is cleared first, so a tag name that matches none of the comparisons below
			// shows an empty, digits-only box.
			editValue.Text="";
			isDigit=true;
			// Each block is a separate if, but the tag names all differ, so at most one block
			// matches.
			if(string.Compare("port.settings",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				// port.settings is held as a string, so it is exempt from the digit filter.
				editValue.Text=m_connectionData.s_port_settings;
				isDigit=false;
			}
			if(string.Compare("port.sendmode.mode",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_port_sendmode_mode.ToString();
			}
			if(string.Compare("port.sendmode.param",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_port_sendmode_param.ToString();
			}
			if(string.Compare("protocol.access.read",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_access_read.ToString();
			}
			if(string.Compare("protocol.access.write",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_access_write.ToString();
			}
			if(string.Compare("protocol.paired.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_paired_enable.ToString();
			}
			if(string.Compare("protocol.telnet.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_telnet_dtr.ToString();
			}
			if(string.Compare("protocol.telnet.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_telnet_rts.ToString();
			}
			if(string.Compare("protocol.telnet.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_telnet_dcd.ToString();
			}
			if(string.Compare("protocol.reconnect.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_reconnect_enable.ToString();
			}
			if(string.Compare("protocol.reconnect.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_reconnect_timeout.ToString();
			}
			if(string.Compare("protocol.portopencondition.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_portopencondition_enable.ToString();
			}
			if(string.Compare("protocol.maxconnections.value",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_maxconnections_value.ToString();
			}
			if(string.Compare("protocol.dynamic.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_protocol_dynamic_enable.ToString();
			}
			if(string.Compare("network.nagle.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_nagle_enable.ToString();
			}
			if(string.Compare("network.keepalive.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_keepalive_enable.ToString();
			}
			if(string.Compare("network.keepalive.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_keepalive_timeout.ToString();
			}
			if(string.Compare("network.keepalive.noreply",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_keepalive_noreply.ToString();
			}
			if(string.Compare("network.break.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_break_enable.ToString();
			}
			if(string.Compare("network.break.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_network_break_timeout.ToString();
			}
			if(string.Compare("security.auth.dll",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				// The text fields are the two DLL paths, the auth and proxy passwords, the proxy
				// type, host name and user; each of them turns isDigit off.
				editValue.Text=m_connectionData.s_security_auth_dll;
				isDigit=false;
			}
			if(string.Compare("security.auth.pwd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_security_auth_pwd;
				isDigit=false;
			}
			if(string.Compare("security.auth.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_security_auth_enable.ToString();
			}
			if(string.Compare("security.crypt.dll",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_security_crypt_dll;
				isDigit=false;
			}
			if(string.Compare("security.crypt.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_security_crypt_enable.ToString();
			}
			if(string.Compare("proxy.type",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_proxy_type;
				isDigit=false;
			}
			if(string.Compare("proxy.dns",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_proxy_dns.ToString();
			}
			if(string.Compare("proxy.host.name",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_proxy_host_name;
				isDigit=false;
			}
			if(string.Compare("proxy.host.port",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_proxy_host_port.ToString();
			}
			if(string.Compare("proxy.auth.user",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_proxy_auth_user;
				isDigit=false;
			}
			if(string.Compare("proxy.auth.pwd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.s_proxy_auth_pwd;
				isDigit=false;
			}
			if(string.Compare("ctrlsconn.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrlsconn_dtr.ToString();
			}
			if(string.Compare("ctrlsconn.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrlsconn_rts.ToString();
			}
			if(string.Compare("ctrlsconn.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrlsconn_dcd.ToString();
			}
			if(string.Compare("ctrldisconn.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrldisconn_dtr.ToString();
			}
			if(string.Compare("ctrldisconn.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrldisconn_rts.ToString();
			}
			if(string.Compare("ctrldisconn.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				editValue.Text=m_connectionData.i_ctrldisconn_dcd.ToString();
			}
		}
		/// <summary>
		/// The edit box value goes into m_connectionData only. Nothing reaches the library until
		/// Apply, and Cancel discards it. For numeric tags, an empty box keeps the stored value.
		/// </summary>
		private void btnSetParamValue_Click(object sender, EventArgs e)
		{
			// With a text tag, an empty box passes this check and stores an empty string in the
			// matching field. With no tag chosen, no block below matches and nothing is stored.
			if(isDigit && editValue.Text.Length==0)
				return;
			// Uses the same tag strings as comboTag_SelectedIndexChanged. A new tag needs an entry
			// here, there, in LoadConnectionSettings and in btnApply_Click to go from load to
			// save.
			if(string.Compare("port.settings",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_port_settings=editValue.Text;
			}
			if(string.Compare("port.sendmode.mode",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				// Convert.ToInt32 parses with the current culture. Text beyond Int32.MaxValue, for
				// example 2147483648, throws OverflowException.
				m_connectionData.i_port_sendmode_mode=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("port.sendmode.param",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_port_sendmode_param=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.access.read",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_access_read=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.access.write",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_access_write=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.paired.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_paired_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.telnet.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_telnet_dtr=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.telnet.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_telnet_rts=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.telnet.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_telnet_dcd=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.reconnect.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_reconnect_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.reconnect.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_reconnect_timeout=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.portopencondition.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_portopencondition_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.maxconnections.value",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_maxconnections_value=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("protocol.dynamic.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_protocol_dynamic_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.nagle.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_nagle_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.keepalive.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_keepalive_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.keepalive.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_keepalive_timeout=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.keepalive.noreply",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_keepalive_noreply=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.break.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_break_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("network.break.timeout",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_network_break_timeout=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("security.auth.dll",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_security_auth_dll=editValue.Text;
			}
			if(string.Compare("security.auth.pwd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_security_auth_pwd=editValue.Text;
			}
			if(string.Compare("security.auth.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_security_auth_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("security.crypt.dll",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_security_crypt_dll=editValue.Text;
			}
			if(string.Compare("security.crypt.enable",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_security_crypt_enable=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("proxy.type",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_proxy_type=editValue.Text;
			}
			if(string.Compare("proxy.dns",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_proxy_dns=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("proxy.host.name",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_proxy_host_name=editValue.Text;
			}
			if(string.Compare("proxy.host.port",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_proxy_host_port=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("proxy.auth.user",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_proxy_auth_user=editValue.Text;
			}
			if(string.Compare("proxy.auth.pwd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.s_proxy_auth_pwd=editValue.Text;
			}
			if(string.Compare("ctrlsconn.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrlsconn_dtr=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("ctrlsconn.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrlsconn_rts=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("ctrlsconn.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrlsconn_dcd=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("ctrldisconn.dtr",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrldisconn_dtr=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("ctrldisconn.rts",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrldisconn_rts=Convert.ToInt32(editValue.Text);
			}
			if(string.Compare("ctrldisconn.dcd",comboTag.Text,StringComparison.CurrentCulture)==0)
			{
				m_connectionData.i_ctrldisconn_dcd=Convert.ToInt32(editValue.Text);
			}
		}
		/// <summary>
		/// The form has sent nothing to the library since load, so closing with Cancel leaves the
		/// connection as it was.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult=DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Writes the whole form back in a fixed order: main settings from the controls, then each
		/// advanced field from m_connectionData whether or not it changed, then
		/// sec_ApplyConnection.
		/// </summary>
		private void btnApply_Click(object sender, EventArgs e)
		{
			// tag and val are reassigned before each call. Both are object so they can go by ref
			// as VARIANTs.
			object tag=0;
			object val=0;

			//
			//		Main settings 
			//
			tag = "name";
			// The name is written as typed, including an empty string.
			val = connectionName.Text;
			bRet=sec_SetParam(id, ref tag , ref val);

			tag = "port.name";
			// connectionPortName uses the default editable drop-down style, so this is whatever
			// text is shown, typed or picked.
			val = connectionPortName.Text;
			bRet=sec_SetParam(id, ref tag , ref val);

			// A virtual port writes Virtual plus a 1 or 0 for the baudrate box. Otherwise
			// port.type is written as an empty string and the stricted tag is not touched.
			if(connectionPortType.Checked)
			{
				tag = "port.type";
				val = "Virtual";
				bRet=sec_SetParam(id, ref tag , ref val);
       
				if(connectionPortStrictedEnable.Checked)
				{
					tag = "port.stricted.enable";
					val = 1;
					bRet=sec_SetParam(id, ref tag , ref val);
				}
				else
				{
					tag = "port.stricted.enable";
					val = 0;
					bRet=sec_SetParam(id, ref tag , ref val);
    			}
			}
			else//if connectionPortType==unchecked
			{
				tag = "port.type";
				// EditForm_Load treats any value other than the exact text Virtual as non-virtual,
				// so this empty string reloads with the box unchecked.
				val = "";
				bRet=sec_SetParam(id, ref tag , ref val);
				//Do not set 'port.stricted.enable'. 
				//Simply use its previous value 
			}
			// Only server and UDP connections listen on an incoming port; client connections never
			// write it. An empty box leaves the stored port as it was.
			if((radioConnectionTypeServer.Checked | radioConnectionTypeUDP.Checked) && connectionNetworkIncomePort.Text.Length>0)
			{
				tag = "network.incomeport.port";
				// The field holds digits only, from KeyPress.
				val = Convert.ToInt32(connectionNetworkIncomePort.Text);
				bRet=sec_SetParam(id, ref tag , ref val);
			}
			if(radioConnectionTypeClient.Checked || radioConnectionTypeUDP.Checked)
			{
				// An empty list sends nothing, so the library keeps its earlier host list rather
				// than being cleared.
				if (listHosts.Items.Count > 0)
				{
					object[] arList = new object[listHosts.Items.Count];
					// The loop runs from 1 to Count and indexes with i-1, filling arList[0]
					// through arList[Count-1]. For example, two rows give an array of length 2
					// holding two {host, port} pairs.
					for(Int32 i = 1; i <=listHosts.Items.Count; i++)
					{
						// Each pair is the row text and its port sub-item converted to Int32, the
						// same shape EditForm_Load reads. A port beyond Int32.MaxValue throws
						// OverflowException here.
						object[] val_arr=new object[]{listHosts.Items[i-1].Text,Convert.ToInt32(listHosts.Items[i-1].SubItems[1].Text)};
   						arList[i-1]=val_arr;
					}
					tag = "network.host";
					val = arList;
					bRet=sec_SetParam(id, ref tag , ref val);
				}
			}
			// With neither protocol radio checked, no protocol.type is sent and the library keeps
			// its value.
			if(radioConnectionProtocolTypeRAW.Checked)
			{
				tag = "protocol.type";
				val = "RAW";
				bRet=sec_SetParam(id, ref tag , ref val);
			}
			if(radioConnectionProtocolTypeTelnet.Checked)
			{
				tag = "protocol.type";
				val = "TELNET";
				bRet=sec_SetParam(id, ref tag , ref val);
			}
		
			//
			//		Advanced settings 
			//
			tag = "port.sendmode.mode";
			// Advanced fields are written unconditionally. Values changed with the Set button, and
			// defaults left in place for tags that failed to load, all reach the library.
			val = m_connectionData.i_port_sendmode_mode;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "port.sendmode.param";
			val = m_connectionData.i_port_sendmode_param;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "port.settings";
			val = m_connectionData.s_port_settings;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.access.read";
			val = m_connectionData.i_protocol_access_read;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.access.write";
			val = m_connectionData.i_protocol_access_write;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.maxconnections.value";
			val = m_connectionData.i_protocol_maxconnections_value;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.paired.enable";
			val = m_connectionData.i_protocol_paired_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.portopencondition.enable";
			val = m_connectionData.i_protocol_portopencondition_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.reconnect.enable";
			val = m_connectionData.i_protocol_reconnect_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.reconnect.timeout";
			val = m_connectionData.i_protocol_reconnect_timeout;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.telnet.dtr";
			val = m_connectionData.i_protocol_telnet_dtr;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.telnet.rts";
			val = m_connectionData.i_protocol_telnet_rts;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.telnet.dcd";
			val = m_connectionData.i_protocol_telnet_dcd;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "protocol.dynamic.enable";
			val = m_connectionData.i_protocol_dynamic_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.nagle.enable";
			val = m_connectionData.i_network_nagle_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.keepalive.enable";
			val = m_connectionData.i_network_keepalive_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.keepalive.noreply";
			val = m_connectionData.i_network_keepalive_noreply;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.keepalive.timeout";
			val = m_connectionData.i_network_keepalive_timeout;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.break.enable";
			val = m_connectionData.i_network_break_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "network.break.timeout";
			val = m_connectionData.i_network_break_timeout;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "security.auth.enable";
			val = m_connectionData.i_security_auth_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "security.auth.dll";
			val = m_connectionData.s_security_auth_dll;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "security.auth.pwd";
			val = m_connectionData.s_security_auth_pwd;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "security.crypt.enable";
			val = m_connectionData.i_security_crypt_enable;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "security.crypt.dll";
			val = m_connectionData.s_security_crypt_dll;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.dns";
			val = m_connectionData.i_proxy_dns;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.host.port";
			val = m_connectionData.i_proxy_host_port;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.type";
			val = m_connectionData.s_proxy_type;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.host.name";
			val = m_connectionData.s_proxy_host_name;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.auth.user";
			val = m_connectionData.s_proxy_auth_user;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "proxy.auth.pwd";
			val = m_connectionData.s_proxy_auth_pwd;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrlsconn.dcd";
			val = m_connectionData.i_ctrlsconn_dcd;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrlsconn.dtr";
			val = m_connectionData.i_ctrlsconn_dtr;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrlsconn.rts";
			val = m_connectionData.i_ctrlsconn_rts;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrldisconn.dcd";
			val = m_connectionData.i_ctrldisconn_dcd;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrldisconn.dtr";
			val = m_connectionData.i_ctrldisconn_dtr;
			bRet=sec_SetParam(id, ref tag , ref val);
			tag = "ctrldisconn.rts";
			val = m_connectionData.i_ctrldisconn_rts;
			bRet=sec_SetParam(id, ref tag , ref val);
			

			//Save and apply all parameters and restart connection
			if(!sec_ApplyConnection(id))
			{
				// After the error message, execution continues and the dialog still closes with OK
				// below.
				mf.ShowError("sec_ApplyConnection");
			}
			
			// OK tells the caller that Apply ran; all library calls have already been made by this
			// point.
			DialogResult=DialogResult.OK;
			//close the form
			this.Close();
		}
	} 
  
}
