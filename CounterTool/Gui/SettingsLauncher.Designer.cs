namespace Jalrovik.CounterTool.Gui
{
    public partial class SettingsLauncher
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsLauncher));
            this.btn_next = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.radio_update_send_settings = new System.Windows.Forms.RadioButton();
            this.radio_configure_admin = new System.Windows.Forms.RadioButton();
            this.radio_upload_config_file = new System.Windows.Forms.RadioButton();
            this.btn_browse = new System.Windows.Forms.Button();
            this.inpt_browse_file = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_next
            // 
            resources.ApplyResources(this.btn_next, "btn_next");
            this.btn_next.Name = "btn_next";
            this.btn_next.UseVisualStyleBackColor = true;
            this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
            // 
            // btn_cancel
            // 
            resources.ApplyResources(this.btn_cancel, "btn_cancel");
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // radio_update_send_settings
            // 
            resources.ApplyResources(this.radio_update_send_settings, "radio_update_send_settings");
            this.radio_update_send_settings.Name = "radio_update_send_settings";
            this.radio_update_send_settings.UseVisualStyleBackColor = true;
            this.radio_update_send_settings.CheckedChanged += new System.EventHandler(this.radio_update_send_settings_CheckedChanged);
            // 
            // radio_configure_admin
            // 
            resources.ApplyResources(this.radio_configure_admin, "radio_configure_admin");
            this.radio_configure_admin.Checked = true;
            this.radio_configure_admin.Name = "radio_configure_admin";
            this.radio_configure_admin.TabStop = true;
            this.radio_configure_admin.UseVisualStyleBackColor = true;
            this.radio_configure_admin.CheckedChanged += new System.EventHandler(this.radio_configure_admin_CheckedChanged);
            // 
            // radio_upload_config_file
            // 
            resources.ApplyResources(this.radio_upload_config_file, "radio_upload_config_file");
            this.radio_upload_config_file.Name = "radio_upload_config_file";
            this.radio_upload_config_file.UseVisualStyleBackColor = true;
            this.radio_upload_config_file.CheckedChanged += new System.EventHandler(this.radio_upload_config_file_CheckedChanged);
            // 
            // btn_browse
            // 
            resources.ApplyResources(this.btn_browse, "btn_browse");
            this.btn_browse.Name = "btn_browse";
            this.btn_browse.UseVisualStyleBackColor = true;
            this.btn_browse.Click += new System.EventHandler(this.btn_browse_Click);
            // 
            // inpt_browse_file
            // 
            resources.ApplyResources(this.inpt_browse_file, "inpt_browse_file");
            this.inpt_browse_file.Name = "inpt_browse_file";
            this.inpt_browse_file.TextChanged += new System.EventHandler(this.inpt_browse_file_TextChanged);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.inpt_browse_file);
            this.panel1.Controls.Add(this.btn_browse);
            this.panel1.Controls.Add(this.radio_upload_config_file);
            this.panel1.Controls.Add(this.radio_configure_admin);
            this.panel1.Controls.Add(this.radio_update_send_settings);
            this.panel1.Name = "panel1";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // SettingsLauncher
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_next);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsLauncher";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.Button btn_next;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.RadioButton radio_update_send_settings;
        private System.Windows.Forms.RadioButton radio_configure_admin;
        private System.Windows.Forms.RadioButton radio_upload_config_file;
        private System.Windows.Forms.Button btn_browse;
        private System.Windows.Forms.TextBox inpt_browse_file;      
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
