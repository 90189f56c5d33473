namespace Jalrovik.CounterTool.Gui
{
    partial class AdminLogin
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminLogin));
            this.panel1 = new System.Windows.Forms.Panel();
            this.numericUD_port = new System.Windows.Forms.NumericUpDown();
            this.textBox_SearchBase = new System.Windows.Forms.TextBox();
            this.lbl_search_base = new System.Windows.Forms.Label();
            this.textBox_Password = new System.Windows.Forms.TextBox();
            this.lbl_password = new System.Windows.Forms.Label();
            this.textBox_User_DN = new System.Windows.Forms.TextBox();
            this.lbl_user_dn = new System.Windows.Forms.Label();
            this.lbl_port = new System.Windows.Forms.Label();
            this.textBox_HostName = new System.Windows.Forms.TextBox();
            this.lbl_hostname = new System.Windows.Forms.Label();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_port)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.numericUD_port);
            this.panel1.Controls.Add(this.textBox_SearchBase);
            this.panel1.Controls.Add(this.lbl_search_base);
            this.panel1.Controls.Add(this.textBox_Password);
            this.panel1.Controls.Add(this.lbl_password);
            this.panel1.Controls.Add(this.textBox_User_DN);
            this.panel1.Controls.Add(this.lbl_user_dn);
            this.panel1.Controls.Add(this.lbl_port);
            this.panel1.Controls.Add(this.textBox_HostName);
            this.panel1.Controls.Add(this.lbl_hostname);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // numericUD_port
            // 
            resources.ApplyResources(this.numericUD_port, "numericUD_port");
            this.numericUD_port.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUD_port.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUD_port.Name = "numericUD_port";
            this.numericUD_port.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUD_port.Leave += new System.EventHandler(this.numericUD_port_Leave);
            // 
            // textBox_SearchBase
            // 
            resources.ApplyResources(this.textBox_SearchBase, "textBox_SearchBase");
            this.textBox_SearchBase.Name = "textBox_SearchBase";
            // 
            // lbl_search_base
            // 
            resources.ApplyResources(this.lbl_search_base, "lbl_search_base");
            this.lbl_search_base.Name = "lbl_search_base";
            // 
            // textBox_Password
            // 
            resources.ApplyResources(this.textBox_Password, "textBox_Password");
            this.textBox_Password.Name = "textBox_Password";
            // 
            // lbl_password
            // 
            resources.ApplyResources(this.lbl_password, "lbl_password");
            this.lbl_password.Name = "lbl_password";
            // 
            // textBox_User_DN
            // 
            resources.ApplyResources(this.textBox_User_DN, "textBox_User_DN");
            this.textBox_User_DN.Name = "textBox_User_DN";
            // 
            // lbl_user_dn
            // 
            resources.ApplyResources(this.lbl_user_dn, "lbl_user_dn");
            this.lbl_user_dn.Name = "lbl_user_dn";
            // 
            // lbl_port
            // 
            resources.ApplyResources(this.lbl_port, "lbl_port");
            this.lbl_port.Name = "lbl_port";
            // 
            // textBox_HostName
            // 
            resources.ApplyResources(this.textBox_HostName, "textBox_HostName");
            this.textBox_HostName.Name = "textBox_HostName";
            // 
            // lbl_hostname
            // 
            resources.ApplyResources(this.lbl_hostname, "lbl_hostname");
            this.lbl_hostname.Name = "lbl_hostname";
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // AdminLogin
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdminLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUD_port)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox_HostName;
        private System.Windows.Forms.Label lbl_hostname;
        private System.Windows.Forms.TextBox textBox_SearchBase;
        private System.Windows.Forms.Label lbl_search_base;
        private System.Windows.Forms.TextBox textBox_Password;
        private System.Windows.Forms.Label lbl_password;
        private System.Windows.Forms.TextBox textBox_User_DN;
        private System.Windows.Forms.Label lbl_user_dn;
        private System.Windows.Forms.Label lbl_port;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.NumericUpDown numericUD_port;
    }
}
