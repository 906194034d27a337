/*
 * Main window of a sample that manages connections through a native library called via P/Invoke.
 * On load it connects to the service and fills a tree with every connection; the Add, Edit, Delete
 * and Delete all buttons call the library or open a dialog, and the tree is rebuilt only after an
 * action that succeeds. Parameters are read by string tag through sec_GetParam, with tag and value
 * passed as VARIANTs in ref Object slots. RefreshTree labels each top-level node with the
 * connection's "name", and ConnectionNameToID turns that text back into an id by walking the same
 * id list. The shared bRet field holds the result of the most recent native call, and ShowError
 * writes failures to the activity log.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CSharp
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Connection kinds compared with the "type" parameter in RefreshTree. They have no
        /// explicit values, so they are 0, 1 and 2 in declaration order, and the cast from the
        /// boxed native value relies on that order.
        /// </summary>
        public enum CONNECTION_TYPE
        {
            CONNECTION_TYPE_SERVER,
            CONNECTION_TYPE_CLIENT,
            CONNECTION_TYPE_UDP,
        };

        /// <summary>
        /// Flat set of connection settings. Each field matches one tag from SetComboboxTags, with
        /// the dots written as underscores, and the fields follow the same groups: port, protocol,
        /// network, security, proxy and control lines. The s_ prefix marks string values and i_
        /// marks integers. ResetConnectionStruct fills it with defaults.
        /// </summary>
        public struct ConnectionData
        {
            public String s_port_settings;
            public int i_port_sendmode_mode;
            public int i_port_sendmode_param;
            public int i_protocol_access_read;
            public int i_protocol_access_write;
            public int i_protocol_paired_enable;
            public int i_protocol_telnet_dtr;
            public int i_protocol_telnet_rts;
            public int i_protocol_telnet_dcd;
            public int i_protocol_reconnect_enable;
            public int i_protocol_reconnect_timeout;
            public int i_protocol_portopencondition_enable;
            public int i_protocol_maxconnections_value;
            public int i_protocol_dynamic_enable;
            public int i_network_nagle_enable;
            public int i_network_keepalive_enable;
            public int i_network_keepalive_timeout;
            public int i_network_keepalive_noreply;
            public int i_network_break_enable;
            public int i_network_break_timeout;
            public String s_security_auth_dll;
            public String s_security_auth_pwd;
            public int i_security_auth_enable;
            public String s_security_crypt_dll;
            public int i_security_crypt_enable;
            public String s_proxy_type;
            public int i_proxy_dns;
            public String s_proxy_host_name;
            public int i_proxy_host_port;
            public String s_proxy_auth_user;
            public String s_proxy_auth_pwd;
            public int i_ctrlsconn_dtr;
            public int i_ctrlsconn_rts;
            public int i_ctrlsconn_dcd;
            public int i_ctrldisconn_dtr;
            public int i_ctrldisconn_rts;
            public int i_ctrldisconn_dcd;
        }

        /// <summary>
        /// Result of the latest native call. Every handler, RefreshTree and ConnectionNameToID
        /// overwrite it, so it only means something right after the call that set it.
        /// </summary>
        private Boolean bRet;
        /// <summary>
        /// Container created in InitializeComponent that owns imageList1; Dispose releases it when
        /// disposing is true.
        /// </summary>
        private IContainer components;

        internal Label Label1;
        internal ListBox log;
        /// <summary>
        /// Inside MainForm this field hides the inherited Control.Refresh method, so the name
        /// Refresh here always means the button.
        /// </summary>
        internal Button Refresh;
        internal Button DeleteAll;
        internal Button Delete;
        internal Button Edit;
        internal Button Add;
        /// <summary>
        /// RefreshTree gives each connection one top-level node with four children, in this order:
        /// port status, protocol or server state, active connections and traffic.
        /// </summary>
        internal TreeView TreeView;
        internal PictureBox PictureBox1;
        private ImageList imageList1;

        /// <summary>
        /// ShowError writes this code to the log as a plain number.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern int sec_GetLastError();

        /// <summary>
        /// The host is marshalled as a VARIANT from the boxed object. MainForm_Load builds the tree
        /// only when this returns true.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_ConnectService([MarshalAs(UnmanagedType.Struct)] ref Object host);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_DisconnectService();

        /// <summary>
        /// After a successful call the code treats the result as an object[] of boxed Int32 ids.
        /// Callers check for null and IsArray before casting, so any non-array result means no
        /// connections.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_GetConnectionsList([MarshalAs(UnmanagedType.Struct)] ref Object ids);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_CreateConnection(CONNECTION_TYPE connectionType, ref Int64 id);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_DeleteAllConnections();

        /// <summary>
        /// Delete_Click passes an int id, which widens to Int64 without any cast.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_DeleteConnection(Int64 id);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_AddConnectionService(Int64 id);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_UpdateConnectionStatus(Int64 id);

        /// <summary>
        /// Reads one parameter of a connection, chosen by its string tag. The boxed type of val
        /// depends on the tag: RefreshTree casts names to String and state values to Int32, and it
        /// treats status.remotehost as an array of arrays.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_GetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref Object tag, [MarshalAs(UnmanagedType.Struct)] ref Object val);

        /// <summary>
        /// Write counterpart of sec_GetParam, with tag and value marshalled the same way.
        /// </summary>
        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_SetParam(int id, [MarshalAs(UnmanagedType.Struct)] ref Object tag, [MarshalAs(UnmanagedType.Struct)] ref Object val);

        [DllImport("sec.dll", CharSet = CharSet.Unicode)]
        public static extern Boolean sec_ApplyConnection(Int64 id);

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a line of the form "&lt;funcName&gt; failed - &lt;code&gt;" to the activity log.
        /// For example, if sec_GetLastError returns 5 after a failed delete, the log shows
        /// "sec_DeleteConnection failed - 5".
        /// </summary>
        public void ShowError(String funcName)
        {
            int error = sec_GetLastError();
            String log_msg = funcName + " failed - " + Convert.ToString(error);
            log.Items.Add(log_msg);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Passed as a boxed string VARIANT with the text ".".
            Object host = ".";
            bRet = sec_ConnectService(ref host);
            if (!bRet)
            {
                ShowError("Sec_ConnectService");
            }
            else
            {
                // The tree is filled only after the service connection succeeds. If it fails, the
                // log gets the error and the tree stays empty.
                RefreshTree();
               
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {

            // Ends the service session whenever the form closes; the return value is ignored.
            sec_DisconnectService();

        }


        /// <summary>
        /// Rebuilds the whole tree. It clears all nodes, fetches the id list, and for each id reads
        /// the name and type, adds a top-level node whose key and text are the name, and then adds
        /// four labelled child nodes built from more sec_GetParam reads. Each of those reads
        /// overwrites bRet and none is checked. Only a failed list fetch goes to ShowError.
        /// </summary>
        public void RefreshTree()
        {
            // Cleared first, so a failed or empty list never leaves stale nodes behind.
            TreeView.Nodes.Clear();

            Object conn = 0;
            bRet = sec_GetConnectionsList(ref conn);
            if (bRet == true)
            {
                if (conn != null && conn.GetType().IsArray)
                {
                    object[] list = (object[])conn;

                    for (int i = 0; i < list.Count(); i++)
                    {
                        // Ids arrive boxed as Int32. Unboxing straight to any other type would
                        // throw.
                        Int32 id = (Int32)list[i];

                        String name = "";
                        Object val = 0;
                        Object type = 0;
                        Object tag = "name";
                        bRet = sec_GetParam(id, ref tag, ref val);
                        tag = "type";
                        bRet = sec_GetParam(id, ref tag, ref type);
                        // The name is both key and text. Delete_Click and Edit_Click read this
                        // text back and resolve it to an id through ConnectionNameToID.
                        TreeNode node = TreeView.Nodes.Add((String)val, (String)val, "connection", "connection");


                        Object port_name = 0;
                        Object port_type = 0;
                        Object status_port_state = 0;
                        Object status_port_settings = 0;
                        tag = "port.name";
                        bRet = sec_GetParam(id, ref tag, ref port_name);
                        tag = "port.type";
                        bRet = sec_GetParam(id, ref tag, ref port_type);
                        tag = "status.port.state";
                        bRet = sec_GetParam(id, ref tag, ref status_port_state);
                        tag = "status.port.settings";
                        bRet = sec_GetParam(id, ref tag, ref status_port_settings);


                        // Starts as Real, so a null port type, or any value other than exactly
                        // "Virtual", is shown as a real port.
                        Boolean bReal = true;
                        if (port_type != null)
                        {
                            if (string.Compare(port_type.ToString(), "Real", StringComparison.CurrentCulture) == 0)
                            {
                                bReal = true;
                            }
                            if (string.Compare(port_type.ToString(), "Virtual", StringComparison.CurrentCulture) == 0)
                            {
                                bReal = false;
                            }
                        }

                        // Maps the port state to a label. State 0 gives "Error" and state 1 gives
                        // "Created" for virtual ports, while real ports show "N/A" for both. State
                        // 2 appends the current settings and state 3 gives "Closed". For example,
                        // a virtual port "COM3" in state 2 with settings "9600,N,8,1" gives "COM3
                        // Virtual 9600,N,8,1". Any other state leaves name empty, so the status
                        // node has blank text.
                        if ((Int32)status_port_state == 0)
                        {
                            if (bReal == true)
                            {
                                name = port_name + " Real N/A";
                            }
                            else
                            {
                                name = port_name + " Virtual Error";
                            }
                        }

                        if ((Int32)status_port_state == 1)
                        {

                            if (bReal == true)
                            {
                                name = port_name + " Real N/A";
                            }
                            else
                            {
                                name = port_name + " Virtual Created";
                            }
                        }

                        if ((Int32)status_port_state == 2)
                        {
                            if (bReal == true)
                            {
                                name = port_name + " Real " + status_port_settings;
                            }
                            else
                            {
                                name = port_name + " Virtual " + status_port_settings;
                            }
                        }


                        if ((Int32)status_port_state == 3)
                        {
                            if (bReal == true)
                            {
                                name = port_name + " Real Closed";
                            }
                            else
                            {
                                name = port_name + " Virtual Closed";
                            }
                        }


                        // Child nodes get an empty key; only top-level nodes are found again, and
                        // that is done by their text.
                        node.Nodes.Add("", name, "status", "status");


                        Object protocol_type = 0;
                        Object network_incomeport_port = 0;
                        Object status_serverstate_state = 0;
                        tag = "protocol.type";
                        bRet = sec_GetParam(id, ref tag, ref protocol_type);
                        tag = "network.incomeport.port";
                        bRet = sec_GetParam(id, ref tag, ref network_incomeport_port);
                        tag = "status.serverstate.state";
                        bRet = sec_GetParam(id, ref tag, ref status_serverstate_state);


                       // Unboxing to the enum works when the VARIANT holds a boxed Int32, the
                       // enum's underlying type. Server labels join protocol, port and state. For
                       // example, protocol P, port 4000 and state 2 give "P Server 4000
                       // Listening". States outside 0 to 4 add no suffix.
                       if ((CONNECTION_TYPE)type == CONNECTION_TYPE.CONNECTION_TYPE_SERVER)
                        {
                            name = protocol_type.ToString() + " Server " + network_incomeport_port.ToString();


                            if ((Int32)status_serverstate_state == 0)
                            {
                                name = name + " Disconnected";
                            }

                            if ((Int32)status_serverstate_state == 1)
                            {
                                name = name + " Connected and listening";
                            }

                            if ((Int32)status_serverstate_state == 2)
                            {
                                name = name + " Listening";
                            }

                            if ((Int32)status_serverstate_state == 3)
                            {
                                name = name + " Out of capacity";
                            }

                            if ((Int32)status_serverstate_state == 4)
                            {
                                name = name + " Error";
                            }

                        }

                        // Client and UDP labels use only the protocol type; they ignore the income
                        // port and server state read above.
                        if ((CONNECTION_TYPE)type == CONNECTION_TYPE.CONNECTION_TYPE_CLIENT)
                        {
                            name = "Protocol: " + protocol_type.ToString() + " Client";
                        }

                        if ((CONNECTION_TYPE)type == CONNECTION_TYPE.CONNECTION_TYPE_UDP)
                        {
                            name = "Protocol: " + protocol_type.ToString() + " UDP Client";
                        }


                        node.Nodes.Add("",name, "protocol", "protocol");


                        Object protocol_maxconnections_value = 0;
                        Object status_serverstate_activeconns = 0;
                        Object status_remotehost = 0;
                        tag = "protocol.maxconnections.value";
                        bRet = sec_GetParam(id, ref tag, ref protocol_maxconnections_value);
                        tag = "status.serverstate.activeconns";
                        bRet = sec_GetParam(id, ref tag, ref status_serverstate_activeconns);
                        tag = "status.remotehost";
                        bRet = sec_GetParam(id, ref tag, ref status_remotehost);


                        // A server shows active over maximum connections, for example "Active
                        // connections: 3 / 25". Every other kind counts remote hosts instead.
                        if ((CONNECTION_TYPE)type == CONNECTION_TYPE.CONNECTION_TYPE_SERVER)
                        {
                            name = "Active connections: " + status_serverstate_activeconns.ToString() + " / " + protocol_maxconnections_value.ToString();
                        }
                        else
                        {
                            Int32 i_connected = 0;
                            Int64 Total = 0;
                            // Each entry of status.remotehost is read as an array whose third
                            // element is a string flag, and a host counts as connected only when
                            // that flag is exactly "1". With flags "1", "0" and "1" the label is
                            // "Connected to 2 from 3". A non-array value leaves both counts at 0.
                            if (status_remotehost != null && status_remotehost.GetType().IsArray)
                            {
                                object[] l = (object[])status_remotehost;

                                Total = l.Count();

                                for (int j = 0; j < l.Count(); j++)
                                {
                                    object[] one_host = (object[])l[j];
                                    String flags = (String)one_host[2];                                    
                                    if (string.Compare(flags, "1", StringComparison.CurrentCulture) == 0)
                                    {
                                        i_connected++;
                                    }

                                }
                            }
                        

                            name = "Connected to "+ i_connected.ToString() + " from " + Total.ToString();
                        }

                        node.Nodes.Add("", name, "activeconnections", "activeconnections");

                        Object status_stat_sent = 0;
                        Object status_stat_recv = 0;
                        tag = "status.stat.sent";
                        bRet = sec_GetParam(id, ref tag, ref status_stat_sent);
                        tag = "status.stat.recv";
                        bRet = sec_GetParam(id, ref tag, ref status_stat_recv);

                        // Traffic line, for example "Sent: 120 bytes / Received: 64 bytes".
                        name = "Sent: " + status_stat_sent.ToString() + " bytes / Received: " + status_stat_recv.ToString() + " bytes";

                        node.Nodes.Add("", name, "sendresv", "sendresv");

                        // Expanded so all four children of every connection are visible without a
                        // click.
                        node.ExpandAll();

                    }

                }
            }
            else
            {
                // Only a failed list fetch is logged. The tree was already cleared above, so it
                // stays empty.
                ShowError("sec_GetConnectionsList");
            }

        }

        /// <summary>
        /// Re-reads every connection from the service, so the tree shows any state changes since
        /// the last rebuild.
        /// </summary>
        private void Refresh_Click(object sender, EventArgs e)
        {

            RefreshTree();
        }

        /// <summary>
        /// Works from a connection node or from any of its children. Level 0 uses the node's own
        /// text and level 1 uses the parent's text; that name is then resolved to an id. On success
        /// the tree is rebuilt. A name that matches nothing leaves the tree as it is and logs
        /// nothing.
        /// </summary>
        private void Delete_Click(object sender, EventArgs e)
        {
            if (TreeView.SelectedNode != null)
            {

                // Starts as a boxed 0, so ToString gives "0" if the selected node is at neither
                // level. RefreshTree only builds levels 0 and 1.
                Object name = 0;
                int id = -1;
                if (TreeView.SelectedNode.Level == 0)
                {
                    name = TreeView.SelectedNode.Text;
                }
                if (TreeView.SelectedNode.Level == 1)
                {
                    name = TreeView.SelectedNode.Parent.Text;
                }

                if (ConnectionNameToID(name.ToString(),ref id) == true)
                {
                    bRet = sec_DeleteConnection(id);
                    if (bRet == false)
                    {
                        ShowError("sec_DeleteConnection");
                    }
                    else
                    {
                        RefreshTree();

                    }
                }
            }
        }

        /// <summary>
        /// Deletes every connection in one native call. The tree is rebuilt only on success; on
        /// failure the error code is logged and the old tree stays.
        /// </summary>
        private void DeleteAll_Click(object sender, EventArgs e)
        {
            bRet = sec_DeleteAllConnections();
            if (bRet == false)
            {
                ShowError("sec_DeleteAllConnections");
            }
            else
            {
                RefreshTree();

            }
        }

        /// <summary>
        /// AddForm is given this form. The tree is rebuilt only when the dialog closes with OK, so
        /// a cancelled add leaves it unchanged.
        /// </summary>
        private void Add_Click(object sender, EventArgs e)
        {
            AddForm form = new AddForm(this);

            if (form.ShowDialog() == DialogResult.OK)
            {
                RefreshTree();
            }

        }

        /// <summary>
        /// Uses the same name-to-id lookup as Delete_Click, then opens EditForm for that id and
        /// rebuilds the tree only when the dialog returns OK.
        /// </summary>
        private void Edit_Click(object sender, EventArgs e)
        {
            if (TreeView.SelectedNode != null)
            {

                Object name = 0;
                int id = -1;
                if (TreeView.SelectedNode.Level == 0)
                {
                    name = TreeView.SelectedNode.Text;
                }
                if (TreeView.SelectedNode.Level == 1)
                {
                    name = TreeView.SelectedNode.Parent.Text;
                }

                if (ConnectionNameToID(name.ToString(),ref id) == true)
                {
                    EditForm form = new EditForm(this, id);
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        RefreshTree();
                    }
                }
            }

        }

        /// <summary>
        /// Maps a display name back to its id. It fetches the id list again and reads each
        /// connection's "name" until one matches. It returns true on the first match, and false
        /// with id left at -1 when the fetch fails, the result is not an array, or no name matches.
        /// It also overwrites bRet.
        /// </summary>
        private Boolean ConnectionNameToID(String name, ref int id)
        { 
            id = -1;
            Object conn = 0;
            bRet = sec_GetConnectionsList(ref conn);
            if (bRet == true)
            {
                if (conn != null && conn.GetType().IsArray)
                {

                    object[] list = (object[])conn;

                    for (int i = 0; i < list.Count(); i++)
                    {
                        Object tag = "name";
                        Object val = 0;
                        bRet = sec_GetParam((int)list[i], ref tag, ref val);

                        // The comparison uses the current culture and is case-sensitive. With
                        // duplicate names, the first id in the list wins.
                        if (string.Compare(val.ToString(), name, StringComparison.CurrentCulture) == 0)
                        {
                            id = (int)list[i];
                            return true;
                        }

                    }

                    return false;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Appends every settings tag to the combo box, grouped as port, protocol, network,
        /// security, proxy and control lines, then selects the first one, "port.settings". Items
        /// are added, never replaced, so calling this twice on the same box lists every tag twice.
        /// </summary>
        public void SetComboboxTags(ComboBox comboTag)
        {

            comboTag.Items.Add("port.settings");
            comboTag.Items.Add("port.sendmode.mode");
            comboTag.Items.Add("port.sendmode.param");            
            comboTag.Items.Add("protocol.access.read");
            comboTag.Items.Add("protocol.access.write");
            comboTag.Items.Add("protocol.paired.enable");
            comboTag.Items.Add("protocol.telnet.dtr");
            comboTag.Items.Add("protocol.telnet.rts");
            comboTag.Items.Add("protocol.telnet.dcd");
            comboTag.Items.Add("protocol.reconnect.enable");
            comboTag.Items.Add("protocol.reconnect.timeout");
            comboTag.Items.Add("protocol.portopencondition.enable");
            comboTag.Items.Add("protocol.maxconnections.value");
            comboTag.Items.Add("protocol.dynamic.enable");

            comboTag.Items.Add("network.nagle.enable");
            comboTag.Items.Add("network.keepalive.enable");
            comboTag.Items.Add("network.keepalive.timeout");
            comboTag.Items.Add("network.keepalive.noreply");
            comboTag.Items.Add("network.break.enable");
            comboTag.Items.Add("network.break.timeout");

            comboTag.Items.Add("security.auth.dll");
            comboTag.Items.Add("security.auth.pwd");
            comboTag.Items.Add("security.auth.enable");
            comboTag.Items.Add("security.crypt.dll");
            comboTag.Items.Add("security.crypt.enable");

            comboTag.Items.Add("proxy.type");
            comboTag.Items.Add("proxy.dns");
            comboTag.Items.Add("proxy.host.name");
            comboTag.Items.Add("proxy.host.port");
            comboTag.Items.Add("proxy.auth.user");
            comboTag.Items.Add("proxy.auth.pwd");

            comboTag.Items.Add("ctrlsconn.dtr");
            comboTag.Items.Add("ctrlsconn.rts");
            comboTag.Items.Add("ctrlsconn.dcd");
            comboTag.Items.Add("ctrldisconn.dtr");
            comboTag.Items.Add("ctrldisconn.rts");
            comboTag.Items.Add("ctrldisconn.dcd");

            comboTag.SelectedIndex = 0;

        }

        /// <summary>
        /// Sets a default for every field of the caller's struct, which is passed by reference and
        /// changed in place. Defaults include port settings "9600,N,8,1", read and write access 4,
        /// reconnect on with timeout 5000, at most 25 connections, keepalive off with 7000 and
        /// 1000, break off with 10000, and authentication off with library "auth.dll". Every string
        /// field gets a non-null value.
        /// </summary>
        public void ResetConnectionStruct(ref ConnectionData m_connectionData)
        {            
            m_connectionData.i_port_sendmode_mode = 0;
            m_connectionData.i_port_sendmode_param = 0;
            m_connectionData.s_port_settings = "9600,N,8,1";
            m_connectionData.i_protocol_access_read = 4;
            m_connectionData.i_protocol_access_write = 4;
            m_connectionData.i_protocol_paired_enable = 0;
            m_connectionData.i_protocol_telnet_dtr = 0;
            m_connectionData.i_protocol_telnet_rts = 0;
            m_connectionData.i_protocol_telnet_dcd = 0;
            m_connectionData.i_protocol_reconnect_enable = 1;
            m_connectionData.i_protocol_reconnect_timeout = 5000;
            m_connectionData.i_protocol_portopencondition_enable = 0;
            m_connectionData.i_protocol_maxconnections_value = 25;
            m_connectionData.i_protocol_dynamic_enable = 0;
            m_connectionData.i_network_nagle_enable = 0;
            m_connectionData.i_network_keepalive_enable = 0;
            m_connectionData.i_network_keepalive_timeout = 7000;
            m_connectionData.i_network_keepalive_noreply = 1000;
            m_connectionData.i_network_break_enable = 0;
            m_connectionData.i_network_break_timeout = 10000;
            m_connectionData.i_security_crypt_enable = 0;
            m_connectionData.s_security_crypt_dll = "";
            m_connectionData.i_security_auth_enable = 0;
            m_connectionData.s_security_auth_dll = "auth.dll";
            m_connectionData.s_security_auth_pwd = "";
            m_connectionData.i_proxy_dns = 0;
            m_connectionData.i_proxy_host_port = 0;
            m_connectionData.s_proxy_auth_user = "";
            m_connectionData.s_proxy_auth_pwd = "";
            m_connectionData.s_proxy_host_name = "";
            m_connectionData.s_proxy_type = "";
            m_connectionData.i_ctrlsconn_dtr = 0;
            m_connectionData.i_ctrlsconn_rts = 0;
            m_connectionData.i_ctrlsconn_dcd = 0;
            m_connectionData.i_ctrldisconn_dtr = 0;
            m_connectionData.i_ctrldisconn_rts = 0;
            m_connectionData.i_ctrldisconn_dcd = 0;
        }


    }
}
