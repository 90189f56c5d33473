namespace Jalrovik.CounterTool
{
    partial class CounterMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CounterMainForm));
            this.lbl_ConnectedTo = new System.Windows.Forms.Label();
            this.lbl_status = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage_CounterInfo = new System.Windows.Forms.TabPage();
            this.listView_Counters = new System.Windows.Forms.ListView();
            this.dummy_label = new System.Windows.Forms.Label();
            this.btn_refresh = new System.Windows.Forms.Button();
            this.btn_exportFile = new System.Windows.Forms.Button();
            this.lbl_modelName = new System.Windows.Forms.Label();
            this.lbl_deviceStatus = new System.Windows.Forms.Label();
            this.linkLabel_version = new System.Windows.Forms.LinkLabel();
            this.btn_settings = new System.Windows.Forms.Button();
            this.picBox_warning = new System.Windows.Forms.PictureBox();
            this.toolTip_warning = new System.Windows.Forms.ToolTip(this.components);
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_send = new System.Windows.Forms.Button();
            this.sysTray = new System.Windows.Forms.NotifyIcon(this.components);
            this.cmenuSysTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miSysTrayRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.miSysTrayExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipExport = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipSend = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPage_CounterInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_warning)).BeginInit();
            this.cmenuSysTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_ConnectedTo
            // 
            resources.ApplyResources(this.lbl_ConnectedTo, "lbl_ConnectedTo");
            this.lbl_ConnectedTo.Name = "lbl_ConnectedTo";
            // 
            // lbl_status
            // 
            resources.ApplyResources(this.lbl_status, "lbl_status");
            this.lbl_status.Name = "lbl_status";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage_CounterInfo);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPage_CounterInfo
            // 
            this.tabPage_CounterInfo.Controls.Add(this.listView_Counters);
            this.tabPage_CounterInfo.Controls.Add(this.dummy_label);
            resources.ApplyResources(this.tabPage_CounterInfo, "tabPage_CounterInfo");
            this.tabPage_CounterInfo.Name = "tabPage_CounterInfo";
            this.tabPage_CounterInfo.UseVisualStyleBackColor = true;
            // 
            // listView_Counters
            // 
            this.listView_Counters.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            resources.ApplyResources(this.listView_Counters, "listView_Counters");
            this.listView_Counters.HideSelection = false;
            this.listView_Counters.Name = "listView_Counters";
            this.listView_Counters.UseCompatibleStateImageBehavior = false;
            this.listView_Counters.View = System.Windows.Forms.View.Details;
            this.listView_Counters.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_Counters_ColumnWidthChanging);
            // 
            // dummy_label
            // 
            resources.ApplyResources(this.dummy_label, "dummy_label");
            this.dummy_label.Name = "dummy_label";
            // 
            // btn_refresh
            // 
            resources.ApplyResources(this.btn_refresh, "btn_refresh");
            this.btn_refresh.Name = "btn_refresh";
            this.btn_refresh.TabStop = false;
            this.btn_refresh.UseVisualStyleBackColor = true;
            this.btn_refresh.Click += new System.EventHandler(this.btn_refresh_Click);
            // 
            // btn_exportFile
            // 
            resources.ApplyResources(this.btn_exportFile, "btn_exportFile");
            this.btn_exportFile.Name = "btn_exportFile";
            this.btn_exportFile.TabStop = false;
            this.toolTipExport.SetToolTip(this.btn_exportFile, resources.GetString("btn_exportFile.ToolTip"));
            this.btn_exportFile.UseVisualStyleBackColor = true;
            this.btn_exportFile.Click += new System.EventHandler(this.btn_exportFile_Click);
            this.btn_exportFile.MouseHover += new System.EventHandler(this.btn_exportFile_MouseHover);
            // 
            // lbl_modelName
            // 
            resources.ApplyResources(this.lbl_modelName, "lbl_modelName");
            this.lbl_modelName.Name = "lbl_modelName";
            // 
            // lbl_deviceStatus
            // 
            resources.ApplyResources(this.lbl_deviceStatus, "lbl_deviceStatus");
            this.lbl_deviceStatus.Name = "lbl_deviceStatus";
            // 
            // linkLabel_version
            // 
            this.linkLabel_version.ActiveLinkColor = System.Drawing.SystemColors.MenuHighlight;
            resources.ApplyResources(this.linkLabel_version, "linkLabel_version");
            this.linkLabel_version.LinkColor = System.Drawing.SystemColors.ControlText;
            this.linkLabel_version.Name = "linkLabel_version";
            this.linkLabel_version.TabStop = true;
            this.linkLabel_version.VisitedLinkColor = System.Drawing.SystemColors.ControlDarkDark;
            this.linkLabel_version.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel_version_LinkClicked);
            // 
            // btn_settings
            // 
            resources.ApplyResources(this.btn_settings, "btn_settings");
            this.btn_settings.Name = "btn_settings";
            this.btn_settings.TabStop = false;
            this.btn_settings.UseVisualStyleBackColor = true;
            this.btn_settings.Click += new System.EventHandler(this.btn_settings_Click);
            // 
            // picBox_warning
            // 
            this.picBox_warning.Image = global::Jalrovik.CounterTool.Properties.Resources.warning;
            resources.ApplyResources(this.picBox_warning, "picBox_warning");
            this.picBox_warning.Name = "picBox_warning";
            this.picBox_warning.TabStop = false;
            this.picBox_warning.MouseHover += new System.EventHandler(this.picBox_warning_MouseHover);
            // 
            // btn_close
            // 
            resources.ApplyResources(this.btn_close, "btn_close");
            this.btn_close.Name = "btn_close";
            this.btn_close.TabStop = false;
            this.btn_close.UseVisualStyleBackColor = true;
            // 
            // btn_send
            // 
            resources.ApplyResources(this.btn_send, "btn_send");
            this.btn_send.Name = "btn_send";
            this.btn_send.TabStop = false;
            this.btn_send.UseVisualStyleBackColor = true;
            this.btn_send.Click += new System.EventHandler(this.btn_send_Click);
            this.btn_send.MouseHover += new System.EventHandler(this.btn_send_MouseHover);
            // 
            // sysTray
            // 
            resources.ApplyResources(this.sysTray, "sysTray");
            this.sysTray.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.sysTray_MouseDoubleClick);
            // 
            // cmenuSysTray
            // 
            this.cmenuSysTray.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmenuSysTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSysTrayRestore,
            this.miSysTrayExit});
            this.cmenuSysTray.Name = "cmenuSysTray";
            resources.ApplyResources(this.cmenuSysTray, "cmenuSysTray");
            // 
            // miSysTrayRestore
            // 
            resources.ApplyResources(this.miSysTrayRestore, "miSysTrayRestore");
            this.miSysTrayRestore.Name = "miSysTrayRestore";
            this.miSysTrayRestore.Click += new System.EventHandler(this.miSysTrayRestore_Click);
            // 
            // miSysTrayExit
            // 
            this.miSysTrayExit.Name = "miSysTrayExit";
            resources.ApplyResources(this.miSysTrayExit, "miSysTrayExit");
            this.miSysTrayExit.Click += new System.EventHandler(this.miSysTrayExit_Click);
            // 
            // CounterMainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.Controls.Add(this.btn_send);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.picBox_warning);
            this.Controls.Add(this.btn_settings);
            this.Controls.Add(this.linkLabel_version);
            this.Controls.Add(this.lbl_deviceStatus);
            this.Controls.Add(this.lbl_modelName);
            this.Controls.Add(this.btn_exportFile);
            this.Controls.Add(this.btn_refresh);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.lbl_ConnectedTo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "CounterMainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CounterMainForm_FormClosing);
            this.tabControl.ResumeLayout(false);
            this.tabPage_CounterInfo.ResumeLayout(false);
            this.tabPage_CounterInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_warning)).EndInit();
            this.cmenuSysTray.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_ConnectedTo;
        private System.Windows.Forms.Label lbl_status;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPage_CounterInfo;
        private System.Windows.Forms.Button btn_refresh;
        private System.Windows.Forms.Button btn_exportFile;
        private System.Windows.Forms.ListView listView_Counters;
        private System.Windows.Forms.Label lbl_modelName;
        private System.Windows.Forms.Label lbl_deviceStatus;
        private System.Windows.Forms.LinkLabel linkLabel_version;
        private System.Windows.Forms.Label dummy_label;
        private System.Windows.Forms.Button btn_settings;
        private System.Windows.Forms.PictureBox picBox_warning;
        private System.Windows.Forms.ToolTip toolTip_warning;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_send;
        private System.Windows.Forms.NotifyIcon sysTray;
        private System.Windows.Forms.ContextMenuStrip cmenuSysTray;
        private System.Windows.Forms.ToolStripMenuItem miSysTrayRestore;
        private System.Windows.Forms.ToolStripMenuItem miSysTrayExit;
        private System.Windows.Forms.ToolTip toolTipExport;
        private System.Windows.Forms.ToolTip toolTipSend;
    }
}
