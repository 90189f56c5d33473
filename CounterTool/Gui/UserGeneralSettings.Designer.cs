namespace Jalrovik.CounterTool.Gui
{
    partial class UserGeneralSettings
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGeneralSettings));
            this.panel1 = new System.Windows.Forms.Panel();
            this.Label_ConfigFile = new System.Windows.Forms.Label();
            this.btn_import = new System.Windows.Forms.Button();
            this.pnl_sendingSettings = new System.Windows.Forms.Panel();
            this.cmb_date = new System.Windows.Forms.ComboBox();
            this.dateTimePicker_time = new System.Windows.Forms.DateTimePicker();
            this.cmb_day = new System.Windows.Forms.ComboBox();
            this.cmb_sendingInterval = new System.Windows.Forms.ComboBox();
            this.lbl_date = new System.Windows.Forms.Label();
            this.lbl_sendingSettings = new System.Windows.Forms.Label();
            this.lbl_sendingInterval = new System.Windows.Forms.Label();
            this.lbl_day = new System.Windows.Forms.Label();
            this.lbl_time = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnl_sendingSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Label_ConfigFile);
            this.panel1.Controls.Add(this.btn_import);
            this.panel1.Controls.Add(this.pnl_sendingSettings);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // Label_ConfigFile
            // 
            resources.ApplyResources(this.Label_ConfigFile, "Label_ConfigFile");
            this.Label_ConfigFile.Name = "Label_ConfigFile";
            // 
            // btn_import
            // 
            resources.ApplyResources(this.btn_import, "btn_import");
            this.btn_import.Name = "btn_import";
            this.btn_import.UseVisualStyleBackColor = true;
            this.btn_import.Click += new System.EventHandler(this.btn_import_Click);
            // 
            // pnl_sendingSettings
            // 
            this.pnl_sendingSettings.Controls.Add(this.cmb_date);
            this.pnl_sendingSettings.Controls.Add(this.dateTimePicker_time);
            this.pnl_sendingSettings.Controls.Add(this.cmb_day);
            this.pnl_sendingSettings.Controls.Add(this.cmb_sendingInterval);
            this.pnl_sendingSettings.Controls.Add(this.lbl_date);
            this.pnl_sendingSettings.Controls.Add(this.lbl_sendingSettings);
            this.pnl_sendingSettings.Controls.Add(this.lbl_sendingInterval);
            this.pnl_sendingSettings.Controls.Add(this.lbl_day);
            this.pnl_sendingSettings.Controls.Add(this.lbl_time);
            resources.ApplyResources(this.pnl_sendingSettings, "pnl_sendingSettings");
            this.pnl_sendingSettings.Name = "pnl_sendingSettings";
            // 
            // cmb_date
            // 
            this.cmb_date.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_date.FormattingEnabled = true;
            this.cmb_date.Items.AddRange(new object[] {
            resources.GetString("cmb_date.Items"),
            resources.GetString("cmb_date.Items1"),
            resources.GetString("cmb_date.Items2"),
            resources.GetString("cmb_date.Items3"),
            resources.GetString("cmb_date.Items4"),
            resources.GetString("cmb_date.Items5"),
            resources.GetString("cmb_date.Items6"),
            resources.GetString("cmb_date.Items7"),
            resources.GetString("cmb_date.Items8"),
            resources.GetString("cmb_date.Items9"),
            resources.GetString("cmb_date.Items10"),
            resources.GetString("cmb_date.Items11"),
            resources.GetString("cmb_date.Items12"),
            resources.GetString("cmb_date.Items13"),
            resources.GetString("cmb_date.Items14"),
            resources.GetString("cmb_date.Items15"),
            resources.GetString("cmb_date.Items16"),
            resources.GetString("cmb_date.Items17"),
            resources.GetString("cmb_date.Items18"),
            resources.GetString("cmb_date.Items19"),
            resources.GetString("cmb_date.Items20"),
            resources.GetString("cmb_date.Items21"),
            resources.GetString("cmb_date.Items22"),
            resources.GetString("cmb_date.Items23"),
            resources.GetString("cmb_date.Items24"),
            resources.GetString("cmb_date.Items25"),
            resources.GetString("cmb_date.Items26"),
            resources.GetString("cmb_date.Items27"),
            resources.GetString("cmb_date.Items28"),
            resources.GetString("cmb_date.Items29"),
            resources.GetString("cmb_date.Items30")});
            resources.ApplyResources(this.cmb_date, "cmb_date");
            this.cmb_date.Name = "cmb_date";
            this.cmb_date.SelectedIndexChanged += new System.EventHandler(this.cmb_date_SelectedIndexChanged);
            // 
            // dateTimePicker_time
            // 
            this.dateTimePicker_time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            resources.ApplyResources(this.dateTimePicker_time, "dateTimePicker_time");
            this.dateTimePicker_time.Name = "dateTimePicker_time";
            this.dateTimePicker_time.ShowUpDown = true;
            this.dateTimePicker_time.ValueChanged += new System.EventHandler(this.dateTimePicker_time_ValueChanged);
            // 
            // cmb_day
            // 
            this.cmb_day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_day.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_day, "cmb_day");
            this.cmb_day.Name = "cmb_day";
            this.cmb_day.SelectedIndexChanged += new System.EventHandler(this.cmb_day_SelectedIndexChanged);
            // 
            // cmb_sendingInterval
            // 
            this.cmb_sendingInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_sendingInterval.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_sendingInterval, "cmb_sendingInterval");
            this.cmb_sendingInterval.Name = "cmb_sendingInterval";
            this.cmb_sendingInterval.SelectedIndexChanged += new System.EventHandler(this.cmb_sendingInterval_SelectedIndexChanged);
            // 
            // lbl_date
            // 
            resources.ApplyResources(this.lbl_date, "lbl_date");
            this.lbl_date.Name = "lbl_date";
            // 
            // lbl_sendingSettings
            // 
            resources.ApplyResources(this.lbl_sendingSettings, "lbl_sendingSettings");
            this.lbl_sendingSettings.Name = "lbl_sendingSettings";
            // 
            // lbl_sendingInterval
            // 
            resources.ApplyResources(this.lbl_sendingInterval, "lbl_sendingInterval");
            this.lbl_sendingInterval.Name = "lbl_sendingInterval";
            // 
            // lbl_day
            // 
            resources.ApplyResources(this.lbl_day, "lbl_day");
            this.lbl_day.Name = "lbl_day";
            // 
            // lbl_time
            // 
            resources.ApplyResources(this.lbl_time, "lbl_time");
            this.lbl_time.Name = "lbl_time";
            // 
            // UserGeneralSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel1);
            resources.ApplyResources(this, "$this");
            this.Name = "UserGeneralSettings";
            this.panel1.ResumeLayout(false);
            this.pnl_sendingSettings.ResumeLayout(false);
            this.pnl_sendingSettings.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbl_day;
        private System.Windows.Forms.Label lbl_time;
        private System.Windows.Forms.Label lbl_sendingInterval;
        private System.Windows.Forms.Label lbl_sendingSettings;
        private System.Windows.Forms.Button btn_import;
        private System.Windows.Forms.Panel pnl_sendingSettings;
        private System.Windows.Forms.ComboBox cmb_day;
        private System.Windows.Forms.ComboBox cmb_sendingInterval;
        private System.Windows.Forms.Label lbl_date;
        private System.Windows.Forms.DateTimePicker dateTimePicker_time;
        private System.Windows.Forms.Label Label_ConfigFile;
        private System.Windows.Forms.ComboBox cmb_date;
    }
}
