namespace Jalrovik.CounterTool.Gui
{
    partial class ServerSettings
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.picBox_empty_password = new System.Windows.Forms.PictureBox();
            this.picBox_empty_username = new System.Windows.Forms.PictureBox();
            this.picBox_empty_folder = new System.Windows.Forms.PictureBox();
            this.picBox_empty_ip = new System.Windows.Forms.PictureBox();
            this.btn_browse = new System.Windows.Forms.Button();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.lbl_login_password = new System.Windows.Forms.Label();
            this.txt_username = new System.Windows.Forms.TextBox();
            this.lbl_login_username = new System.Windows.Forms.Label();
            this.txt_folderPath = new System.Windows.Forms.TextBox();
            this.lbl_folderPath = new System.Windows.Forms.Label();
            this.txt_IP_Servername = new System.Windows.Forms.TextBox();
            this.btn_testConnection = new System.Windows.Forms.Button();
            this.lbl_IP_Servername = new System.Windows.Forms.Label();
            this.toolTip_Empty = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_password)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_username)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_folder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_ip)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.picBox_empty_password);
            this.panel1.Controls.Add(this.picBox_empty_username);
            this.panel1.Controls.Add(this.picBox_empty_folder);
            this.panel1.Controls.Add(this.picBox_empty_ip);
            this.panel1.Controls.Add(this.btn_browse);
            this.panel1.Controls.Add(this.txt_password);
            this.panel1.Controls.Add(this.lbl_login_password);
            this.panel1.Controls.Add(this.txt_username);
            this.panel1.Controls.Add(this.lbl_login_username);
            this.panel1.Controls.Add(this.txt_folderPath);
            this.panel1.Controls.Add(this.lbl_folderPath);
            this.panel1.Controls.Add(this.txt_IP_Servername);
            this.panel1.Controls.Add(this.btn_testConnection);
            this.panel1.Controls.Add(this.lbl_IP_Servername);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // picBox_empty_password
            // 
            this.picBox_empty_password.Image = global::Jalrovik.CounterTool.Properties.Resources.redwarning;
            resources.ApplyResources(this.picBox_empty_password, "picBox_empty_password");
            this.picBox_empty_password.Name = "picBox_empty_password";
            this.picBox_empty_password.TabStop = false;
            this.picBox_empty_password.MouseHover += new System.EventHandler(this.picBox_empty_password_MouseHover);
            // 
            // picBox_empty_username
            // 
            this.picBox_empty_username.Image = global::Jalrovik.CounterTool.Properties.Resources.redwarning;
            resources.ApplyResources(this.picBox_empty_username, "picBox_empty_username");
            this.picBox_empty_username.Name = "picBox_empty_username";
            this.picBox_empty_username.TabStop = false;
            this.picBox_empty_username.MouseHover += new System.EventHandler(this.picBox_empty_username_MouseHover);
            // 
            // picBox_empty_folder
            // 
            this.picBox_empty_folder.Image = global::Jalrovik.CounterTool.Properties.Resources.redwarning;
            resources.ApplyResources(this.picBox_empty_folder, "picBox_empty_folder");
            this.picBox_empty_folder.Name = "picBox_empty_folder";
            this.picBox_empty_folder.TabStop = false;
            this.picBox_empty_folder.MouseHover += new System.EventHandler(this.picBox_empty_folder_MouseHover);
            // 
            // picBox_empty_ip
            // 
            this.picBox_empty_ip.Image = global::Jalrovik.CounterTool.Properties.Resources.redwarning;
            resources.ApplyResources(this.picBox_empty_ip, "picBox_empty_ip");
            this.picBox_empty_ip.Name = "picBox_empty_ip";
            this.picBox_empty_ip.TabStop = false;
            this.picBox_empty_ip.MouseHover += new System.EventHandler(this.picBox_empty_ip_MouseHover);
            // 
            // btn_browse
            // 
            resources.ApplyResources(this.btn_browse, "btn_browse");
            this.btn_browse.Name = "btn_browse";
            this.btn_browse.UseVisualStyleBackColor = true;
            this.btn_browse.Click += new System.EventHandler(this.btn_browse_Click);
            // 
            // txt_password
            // 
            resources.ApplyResources(this.txt_password, "txt_password");
            this.txt_password.Name = "txt_password";
            this.txt_password.TextChanged += new System.EventHandler(this.txt_password_TextChanged);
            // 
            // lbl_login_password
            // 
            resources.ApplyResources(this.lbl_login_password, "lbl_login_password");
            this.lbl_login_password.Name = "lbl_login_password";
            // 
            // txt_username
            // 
            resources.ApplyResources(this.txt_username, "txt_username");
            this.txt_username.Name = "txt_username";
            this.txt_username.TextChanged += new System.EventHandler(this.txt_username_TextChanged);
            // 
            // lbl_login_username
            // 
            resources.ApplyResources(this.lbl_login_username, "lbl_login_username");
            this.lbl_login_username.Name = "lbl_login_username";
            // 
            // txt_folderPath
            // 
            resources.ApplyResources(this.txt_folderPath, "txt_folderPath");
            this.txt_folderPath.Name = "txt_folderPath";
            this.txt_folderPath.TextChanged += new System.EventHandler(this.txt_folderPath_TextChanged);
            // 
            // lbl_folderPath
            // 
            resources.ApplyResources(this.lbl_folderPath, "lbl_folderPath");
            this.lbl_folderPath.Name = "lbl_folderPath";
            // 
            // txt_IP_Servername
            // 
            resources.ApplyResources(this.txt_IP_Servername, "txt_IP_Servername");
            this.txt_IP_Servername.Name = "txt_IP_Servername";
            this.txt_IP_Servername.TextChanged += new System.EventHandler(this.txt_IP_Servername_TextChanged);
            // 
            // btn_testConnection
            // 
            resources.ApplyResources(this.btn_testConnection, "btn_testConnection");
            this.btn_testConnection.Name = "btn_testConnection";
            this.btn_testConnection.UseVisualStyleBackColor = true;
            this.btn_testConnection.Click += new System.EventHandler(this.btn_testConnection_Click);
            // 
            // lbl_IP_Servername
            // 
            resources.ApplyResources(this.lbl_IP_Servername, "lbl_IP_Servername");
            this.lbl_IP_Servername.Name = "lbl_IP_Servername";
            // 
            // ServerSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "ServerSettings";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_password)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_username)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_folder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBox_empty_ip)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.Label lbl_login_password;
        private System.Windows.Forms.TextBox txt_username;
        private System.Windows.Forms.Label lbl_login_username;
        private System.Windows.Forms.TextBox txt_folderPath;
        private System.Windows.Forms.Label lbl_folderPath;
        private System.Windows.Forms.TextBox txt_IP_Servername;
        private System.Windows.Forms.Button btn_testConnection;
        private System.Windows.Forms.Label lbl_IP_Servername;
        private System.Windows.Forms.Button btn_browse;
        private System.Windows.Forms.PictureBox picBox_empty_ip;
        private System.Windows.Forms.PictureBox picBox_empty_folder;
        private System.Windows.Forms.PictureBox picBox_empty_password;
        private System.Windows.Forms.PictureBox picBox_empty_username;
        private System.Windows.Forms.ToolTip toolTip_Empty;
    }
}
