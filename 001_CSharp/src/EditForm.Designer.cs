using System.Drawing;
using System.Windows.Forms;

namespace CSharp
{
	//
	//	  Edit connection form
	//
	public partial class EditForm
	{
		// Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
				if (disposing && components != null) {
					components.Dispose();
				}
			base.Dispose(disposing);
		}

		// Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditForm));
			this.connectionNetworkIncomePort = new System.Windows.Forms.TextBox();
			this.btnHostAdd = new System.Windows.Forms.Button();
			this.editPort = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHostDeleteAll = new System.Windows.Forms.Button();
			this.btnHostDelete = new System.Windows.Forms.Button();
			this.editHost = new System.Windows.Forms.TextBox();
			this.connectionPortStrictedEnable = new System.Windows.Forms.CheckBox();
			this.radioConnectionTypeUDP = new System.Windows.Forms.RadioButton();
			this.connectionPortType = new System.Windows.Forms.CheckBox();
			this.radioConnectionTypeServer = new System.Windows.Forms.RadioButton();
			this.radioConnectionTypeClient = new System.Windows.Forms.RadioButton();
			this.connectionPortName = new System.Windows.Forms.ComboBox();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.port = new System.Windows.Forms.ColumnHeader();
			this.connectionName = new System.Windows.Forms.TextBox();
			this.editValue = new System.Windows.Forms.TextBox();
			this.btnSetParamValue = new System.Windows.Forms.Button();
			this.host = new System.Windows.Forms.ColumnHeader();
			this.comboTag = new System.Windows.Forms.ComboBox();
			this.radioConnectionProtocolTypeRAW = new System.Windows.Forms.RadioButton();
			this.radioConnectionProtocolTypeTelnet = new System.Windows.Forms.RadioButton();
			this.btnApply = new System.Windows.Forms.Button();
			this.GroupBox3 = new System.Windows.Forms.GroupBox();
			this.Label5 = new System.Windows.Forms.Label();
			this.staticConnectionIncomePort = new System.Windows.Forms.Label();
			this.staticConnectionNetworkHost = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.listHosts = new System.Windows.Forms.ListView();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			GroupBox1.SuspendLayout();
			GroupBox3.SuspendLayout();
			GroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
			this.SuspendLayout();
			//
			//connectionNetworkIncomePort
			//
			this.connectionNetworkIncomePort.Location = new System.Drawing.Point(268, 121);
			this.connectionNetworkIncomePort.Name = "connectionNetworkIncomePort";
			this.connectionNetworkIncomePort.Size = new System.Drawing.Size(50, 20);
			this.connectionNetworkIncomePort.TabIndex = 7;
			this.connectionNetworkIncomePort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.connectionNetworkIncomePort_KeyPress);
			//
			//btnHostAdd
			//
			this.btnHostAdd.Location = new System.Drawing.Point(324, 93);
			this.btnHostAdd.Name = "btnHostAdd";
			this.btnHostAdd.Size = new System.Drawing.Size(75, 23);
			this.btnHostAdd.TabIndex = 6;
			this.btnHostAdd.Text = "Add";
			this.btnHostAdd.UseVisualStyleBackColor = true;
			this.btnHostAdd.Click += new System.EventHandler(this.btnHostAdd_Click);
			//
			//editPort
			//
			this.editPort.Location = new System.Drawing.Point(268, 95);
			this.editPort.Name = "editPort";
			this.editPort.Size = new System.Drawing.Size(50, 20);
			this.editPort.TabIndex = 5;
			this.editPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editPort_KeyPress);
			//
			//btnCancel
			//
			this.btnCancel.Location = new System.Drawing.Point(217, 457);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			//btnHostDeleteAll
			//
			this.btnHostDeleteAll.Location = new System.Drawing.Point(324, 176);
			this.btnHostDeleteAll.Name = "btnHostDeleteAll";
			this.btnHostDeleteAll.Size = new System.Drawing.Size(75, 23);
			this.btnHostDeleteAll.TabIndex = 9;
			this.btnHostDeleteAll.Text = "Delete all";
			this.btnHostDeleteAll.UseVisualStyleBackColor = true;
			this.btnHostDeleteAll.Click += new System.EventHandler(this.btnHostDeleteAll_Click);
			//
			//btnHostDelete
			//
			this.btnHostDelete.Location = new System.Drawing.Point(324, 147);
			this.btnHostDelete.Name = "btnHostDelete";
			this.btnHostDelete.Size = new System.Drawing.Size(75, 23);
			this.btnHostDelete.TabIndex = 8;
			this.btnHostDelete.Text = "Delete";
			this.btnHostDelete.UseVisualStyleBackColor = true;
			this.btnHostDelete.Click += new System.EventHandler(this.btnHostDelete_Click);
			//
			//editHost
			//
			this.editHost.Location = new System.Drawing.Point(146, 95);
			this.editHost.Name = "editHost";
			this.editHost.Size = new System.Drawing.Size(116, 20);
			this.editHost.TabIndex = 4;
			//
			//connectionPortStrictedEnable
			//
			this.connectionPortStrictedEnable.AutoSize = true;
			this.connectionPortStrictedEnable.Location = new System.Drawing.Point(282, 70);
			this.connectionPortStrictedEnable.Name = "connectionPortStrictedEnable";
			this.connectionPortStrictedEnable.Size = new System.Drawing.Size(117, 17);
			this.connectionPortStrictedEnable.TabIndex = 3;
			this.connectionPortStrictedEnable.Text = "Baudrate emulation";
			this.connectionPortStrictedEnable.UseVisualStyleBackColor = true;
			//
			//radioConnectionTypeUDP
			//
			this.radioConnectionTypeUDP.AutoSize = true;
			this.radioConnectionTypeUDP.Location = new System.Drawing.Point(282, 18);
			this.radioConnectionTypeUDP.Name = "radioConnectionTypeUDP";
			this.radioConnectionTypeUDP.Size = new System.Drawing.Size(104, 17);
			this.radioConnectionTypeUDP.TabIndex = 2;
			this.radioConnectionTypeUDP.TabStop = true;
			this.radioConnectionTypeUDP.Text = "UDP connection";
			this.radioConnectionTypeUDP.UseVisualStyleBackColor = true;
			//
			//connectionPortType
			//
			this.connectionPortType.AutoSize = true;
			this.connectionPortType.Location = new System.Drawing.Point(146, 70);
			this.connectionPortType.Name = "connectionPortType";
			this.connectionPortType.Size = new System.Drawing.Size(123, 17);
			this.connectionPortType.TabIndex = 2;
			this.connectionPortType.Text = "Create as virtual port";
			this.connectionPortType.UseVisualStyleBackColor = true;
			this.connectionPortType.CheckedChanged += new System.EventHandler(this.connectionPortType_CheckedChanged);
			//
			//radioConnectionTypeServer
			//
			this.radioConnectionTypeServer.AutoSize = true;
			this.radioConnectionTypeServer.Location = new System.Drawing.Point(146, 18);
			this.radioConnectionTypeServer.Name = "radioConnectionTypeServer";
			this.radioConnectionTypeServer.Size = new System.Drawing.Size(112, 17);
			this.radioConnectionTypeServer.TabIndex = 1;
			this.radioConnectionTypeServer.TabStop = true;
			this.radioConnectionTypeServer.Text = "Server connection";
			this.radioConnectionTypeServer.UseVisualStyleBackColor = true;
			//
			//radioConnectionTypeClient
			//
			this.radioConnectionTypeClient.AutoSize = true;
			this.radioConnectionTypeClient.Location = new System.Drawing.Point(18, 18);
			this.radioConnectionTypeClient.Name = "radioConnectionTypeClient";
			this.radioConnectionTypeClient.Size = new System.Drawing.Size(107, 17);
			this.radioConnectionTypeClient.TabIndex = 0;
			this.radioConnectionTypeClient.TabStop = true;
			this.radioConnectionTypeClient.Text = "Client connection";
			this.radioConnectionTypeClient.UseVisualStyleBackColor = true;
			//
			//connectionPortName
			//
			this.connectionPortName.FormattingEnabled = true;
			this.connectionPortName.Location = new System.Drawing.Point(146, 43);
			this.connectionPortName.Name = "connectionPortName";
			this.connectionPortName.Size = new System.Drawing.Size(253, 21);
			this.connectionPortName.TabIndex = 1;
			this.connectionPortName.SelectedIndexChanged += new System.EventHandler(this.connectionPortName_SelectedIndexChanged);
			//
			//GroupBox1
			//
			this.GroupBox1.Controls.Add(this.radioConnectionTypeUDP);
			this.GroupBox1.Controls.Add(this.radioConnectionTypeServer);
			this.GroupBox1.Controls.Add(this.radioConnectionTypeClient);
			this.GroupBox1.Location = new System.Drawing.Point(12, 80);
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new System.Drawing.Size(405, 50);
			this.GroupBox1.TabIndex = 13;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Connection type";
			//
			//port
			//
			this.port.Text = "port";
			this.port.Width = 70;
			//
			//connectionName
			//
			this.connectionName.Location = new System.Drawing.Point(146, 17);
			this.connectionName.Name = "connectionName";
			this.connectionName.Size = new System.Drawing.Size(253, 20);
			this.connectionName.TabIndex = 0;
			//
			//editValue
			//
			this.editValue.Location = new System.Drawing.Point(220, 39);
			this.editValue.Name = "editValue";
			this.editValue.Size = new System.Drawing.Size(98, 20);
			this.editValue.TabIndex = 7;
			this.editValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editValue_KeyPress);
			//
			//btnSetParamValue
			//
			this.btnSetParamValue.Location = new System.Drawing.Point(324, 37);
			this.btnSetParamValue.Name = "btnSetParamValue";
			this.btnSetParamValue.Size = new System.Drawing.Size(75, 23);
			this.btnSetParamValue.TabIndex = 5;
			this.btnSetParamValue.Text = "Set";
			this.btnSetParamValue.UseVisualStyleBackColor = true;
			this.btnSetParamValue.Click += new System.EventHandler(this.btnSetParamValue_Click);
			//
			//host
			//
			this.host.Text = "host";
			this.host.Width = 220;
			//
			//comboTag
			//
			this.comboTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTag.FormattingEnabled = true;
			this.comboTag.Location = new System.Drawing.Point(18, 39);
			this.comboTag.Name = "comboTag";
			this.comboTag.Size = new System.Drawing.Size(194, 21);
			this.comboTag.TabIndex = 3;
			this.comboTag.SelectedIndexChanged += new System.EventHandler(this.comboTag_SelectedIndexChanged);
			//
			//radioConnectionProtocolTypeRAW
			//
			this.radioConnectionProtocolTypeRAW.AutoSize = true;
			this.radioConnectionProtocolTypeRAW.Location = new System.Drawing.Point(163, 16);
			this.radioConnectionProtocolTypeRAW.Name = "radioConnectionProtocolTypeRAW";
			this.radioConnectionProtocolTypeRAW.Size = new System.Drawing.Size(51, 17);
			this.radioConnectionProtocolTypeRAW.TabIndex = 2;
			this.radioConnectionProtocolTypeRAW.TabStop = true;
			this.radioConnectionProtocolTypeRAW.Text = "RAW";
			this.radioConnectionProtocolTypeRAW.UseVisualStyleBackColor = true;
			//
			//radioConnectionProtocolTypeTelnet
			//
			this.radioConnectionProtocolTypeTelnet.AutoSize = true;
			this.radioConnectionProtocolTypeTelnet.Location = new System.Drawing.Point(102, 16);
			this.radioConnectionProtocolTypeTelnet.Name = "radioConnectionProtocolTypeTelnet";
			this.radioConnectionProtocolTypeTelnet.Size = new System.Drawing.Size(55, 17);
			this.radioConnectionProtocolTypeTelnet.TabIndex = 1;
			this.radioConnectionProtocolTypeTelnet.TabStop = true;
			this.radioConnectionProtocolTypeTelnet.Text = "Telnet";
			this.radioConnectionProtocolTypeTelnet.UseVisualStyleBackColor = true;
			//
			//btnApply
			//
			this.btnApply.Location = new System.Drawing.Point(136, 457);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 23);
			this.btnApply.TabIndex = 16;
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			//
			//GroupBox3
			//
			this.GroupBox3.Controls.Add(this.editValue);
			this.GroupBox3.Controls.Add(this.btnSetParamValue);
			this.GroupBox3.Controls.Add(this.comboTag);
			this.GroupBox3.Controls.Add(this.radioConnectionProtocolTypeRAW);
			this.GroupBox3.Controls.Add(this.radioConnectionProtocolTypeTelnet);
			this.GroupBox3.Controls.Add(this.Label5);
			this.GroupBox3.Location = new System.Drawing.Point(12, 376);
			this.GroupBox3.Name = "GroupBox3";
			this.GroupBox3.Size = new System.Drawing.Size(405, 75);
			this.GroupBox3.TabIndex = 15;
			this.GroupBox3.TabStop = false;
			this.GroupBox3.Text = "Advanced settings";
			//
			//Label5
			//
			this.Label5.AutoSize = true;
			this.Label5.Location = new System.Drawing.Point(15, 18);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(81, 13);
			this.Label5.TabIndex = 0;
			this.Label5.Text = "Select protocol:";
			//
			//staticConnectionIncomePort
			//
			this.staticConnectionIncomePort.AutoSize = true;
			this.staticConnectionIncomePort.Location = new System.Drawing.Point(15, 124);
			this.staticConnectionIncomePort.Name = "staticConnectionIncomePort";
			this.staticConnectionIncomePort.Size = new System.Drawing.Size(209, 13);
			this.staticConnectionIncomePort.TabIndex = 14;
			this.staticConnectionIncomePort.Text = "TCP port/Use different port to recieve data";
			//
			//staticConnectionNetworkHost
			//
			this.staticConnectionNetworkHost.AutoSize = true;
			this.staticConnectionNetworkHost.Location = new System.Drawing.Point(15, 98);
			this.staticConnectionNetworkHost.Name = "staticConnectionNetworkHost";
			this.staticConnectionNetworkHost.Size = new System.Drawing.Size(119, 13);
			this.staticConnectionNetworkHost.TabIndex = 13;
			this.staticConnectionNetworkHost.Text = "Remote host name/port";
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(15, 46);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(88, 13);
			this.Label2.TabIndex = 12;
			this.Label2.Text = "Select serial port:";
			//
			//GroupBox2
			//
			this.GroupBox2.Controls.Add(this.staticConnectionIncomePort);
			this.GroupBox2.Controls.Add(this.staticConnectionNetworkHost);
			this.GroupBox2.Controls.Add(this.Label2);
			this.GroupBox2.Controls.Add(this.Label1);
			this.GroupBox2.Controls.Add(this.listHosts);
			this.GroupBox2.Controls.Add(this.btnHostDeleteAll);
			this.GroupBox2.Controls.Add(this.btnHostDelete);
			this.GroupBox2.Controls.Add(this.connectionNetworkIncomePort);
			this.GroupBox2.Controls.Add(this.btnHostAdd);
			this.GroupBox2.Controls.Add(this.editPort);
			this.GroupBox2.Controls.Add(this.editHost);
			this.GroupBox2.Controls.Add(this.connectionPortStrictedEnable);
			this.GroupBox2.Controls.Add(this.connectionPortType);
			this.GroupBox2.Controls.Add(this.connectionPortName);
			this.GroupBox2.Controls.Add(this.connectionName);
			this.GroupBox2.Location = new System.Drawing.Point(12, 136);
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.Size = new System.Drawing.Size(405, 230);
			this.GroupBox2.TabIndex = 14;
			this.GroupBox2.TabStop = false;
			this.GroupBox2.Text = "Main settings";
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Location = new System.Drawing.Point(15, 20);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(93, 13);
			this.Label1.TabIndex = 11;
			this.Label1.Text = "Connection name:";
			//
			//listHosts
			//
			this.listHosts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.host,
				this.port
			});
			this.listHosts.FullRowSelect = true;
			this.listHosts.GridLines = true;
			this.listHosts.Location = new System.Drawing.Point(18, 147);
			this.listHosts.Name = "listHosts";
			this.listHosts.Size = new System.Drawing.Size(300, 69);
			this.listHosts.TabIndex = 10;
			this.listHosts.UseCompatibleStateImageBehavior = false;
			this.listHosts.View = System.Windows.Forms.View.Details;
			//
			//PictureBox1
			//
			this.PictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("PictureBox1.Image")));
			this.PictureBox1.Location = new System.Drawing.Point(0, -1);
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.Size = new System.Drawing.Size(429, 75);
			this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.PictureBox1.TabIndex = 12;
			this.PictureBox1.TabStop = false;
			//
			//EditForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(429, 488);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.GroupBox3);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.PictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit connection";
			this.Load += new System.EventHandler(this.EditForm_Load);
			GroupBox1.ResumeLayout(false);
			GroupBox1.PerformLayout();
			GroupBox3.ResumeLayout(false);
			GroupBox3.PerformLayout();
			GroupBox2.ResumeLayout(false);
			GroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		internal System.Windows.Forms.TextBox connectionNetworkIncomePort;
		internal System.Windows.Forms.Button btnHostAdd;
		internal System.Windows.Forms.TextBox editPort;
		internal System.Windows.Forms.Button btnCancel;
		internal System.Windows.Forms.Button btnHostDeleteAll;
		internal System.Windows.Forms.Button btnHostDelete;
		internal System.Windows.Forms.TextBox editHost;
		internal System.Windows.Forms.CheckBox connectionPortStrictedEnable;
		internal System.Windows.Forms.RadioButton radioConnectionTypeUDP;
		internal System.Windows.Forms.CheckBox connectionPortType;
		internal System.Windows.Forms.RadioButton radioConnectionTypeServer;
		internal System.Windows.Forms.RadioButton radioConnectionTypeClient;
		internal System.Windows.Forms.ComboBox connectionPortName;
		internal System.Windows.Forms.GroupBox GroupBox1;
		internal System.Windows.Forms.ColumnHeader port;
		internal System.Windows.Forms.TextBox connectionName;
		internal System.Windows.Forms.TextBox editValue;
		internal System.Windows.Forms.Button btnSetParamValue;
		internal System.Windows.Forms.ColumnHeader host;
		internal System.Windows.Forms.ComboBox comboTag;
		internal System.Windows.Forms.RadioButton radioConnectionProtocolTypeRAW;
		internal System.Windows.Forms.RadioButton radioConnectionProtocolTypeTelnet;
		internal System.Windows.Forms.Button btnApply;
		internal System.Windows.Forms.GroupBox GroupBox3;
		internal System.Windows.Forms.Label Label5;
		internal System.Windows.Forms.Label staticConnectionIncomePort;
		internal System.Windows.Forms.Label staticConnectionNetworkHost;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.GroupBox GroupBox2;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.ListView listHosts;
		internal System.Windows.Forms.PictureBox PictureBox1;
	}
}
