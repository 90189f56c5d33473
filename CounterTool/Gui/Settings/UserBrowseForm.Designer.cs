namespace Jalrovik.CounterTool.Gui.Settings
{
    partial class UserBrowseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_configFile;
        private System.Windows.Forms.Label label_selectConfig;
        private System.Windows.Forms.TextBox inpt_browse_file;
        private System.Windows.Forms.Button btn_browse;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.OpenFileDialog openFileDialog;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label_configFile = new System.Windows.Forms.Label();
            this.label_selectConfig = new System.Windows.Forms.Label();
            this.inpt_browse_file = new System.Windows.Forms.TextBox();
            this.btn_browse = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label_configFile
            // 
            this.label_configFile.AutoSize = true;
            this.label_configFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label_configFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_configFile.Location = new System.Drawing.Point(70, 72);
            this.label_configFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_configFile.Name = "label_configFile";
            this.label_configFile.Size = new System.Drawing.Size(122, 18);
            this.label_configFile.TabIndex = 10;
            this.label_configFile.Text = "Configuration file:";
            // 
            // label_selectConfig
            // 
            this.label_selectConfig.AutoSize = true;
            this.label_selectConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label_selectConfig.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label_selectConfig.Location = new System.Drawing.Point(31, 30);
            this.label_selectConfig.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label_selectConfig.Name = "label_selectConfig";
            this.label_selectConfig.Size = new System.Drawing.Size(223, 18);
            this.label_selectConfig.TabIndex = 9;
            this.label_selectConfig.Text = "Select configuration file to import";
            // 
            // inpt_browse_file
            // 
            this.inpt_browse_file.Location = new System.Drawing.Point(73, 94);
            this.inpt_browse_file.Margin = new System.Windows.Forms.Padding(4);
            this.inpt_browse_file.Name = "inpt_browse_file";
            this.inpt_browse_file.Size = new System.Drawing.Size(325, 22);
            this.inpt_browse_file.TabIndex = 8;
            this.inpt_browse_file.TextChanged += new System.EventHandler(this.inpt_browse_file_TextChanged);
            // 
            // btn_browse
            // 
            this.btn_browse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.btn_browse.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_browse.Location = new System.Drawing.Point(408, 93);
            this.btn_browse.Margin = new System.Windows.Forms.Padding(4);
            this.btn_browse.Name = "btn_browse";
            this.btn_browse.Size = new System.Drawing.Size(100, 27);
            this.btn_browse.TabIndex = 7;
            this.btn_browse.Text = "Browse...";
            this.btn_browse.UseVisualStyleBackColor = true;
            this.btn_browse.Click += new System.EventHandler(this.btn_browse_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_ok.Location = new System.Drawing.Point(384, 153);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(75, 30);
            this.btn_ok.TabIndex = 11;
            this.btn_ok.Text = "OK";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btn_cancel.Location = new System.Drawing.Point(465, 153);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(86, 30);
            this.btn_cancel.TabIndex = 12;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            // 
            // UserBrowseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 200);
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.label_configFile);
            this.Controls.Add(this.label_selectConfig);
            this.Controls.Add(this.inpt_browse_file);
            this.Controls.Add(this.btn_browse);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserBrowseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Counter";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
