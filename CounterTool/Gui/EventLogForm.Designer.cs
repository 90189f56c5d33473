namespace Jalrovik.CounterTool.Gui
{
    partial class EventLogForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogForm));
            this.lbl_type = new System.Windows.Forms.Label();
            this.lbl_typeValue = new System.Windows.Forms.Label();
            this.lbl_dateTime = new System.Windows.Forms.Label();
            this.lbl_dateTimeValue = new System.Windows.Forms.Label();
            this.lbl_event = new System.Windows.Forms.Label();
            this.lbl_eventValue = new System.Windows.Forms.Label();
            this.lbl_details = new System.Windows.Forms.Label();
            this.lbl_detailsValue = new System.Windows.Forms.Label();
            this.lbl_result = new System.Windows.Forms.Label();
            this.lbl_resultValue = new System.Windows.Forms.Label();
            this.listView_settings = new System.Windows.Forms.ListView();
            this.columnHeader_setting = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_old = new System.Windows.Forms.ColumnHeader();
            this.columnHeader_new = new System.Windows.Forms.ColumnHeader();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_type
            // 
            resources.ApplyResources(this.lbl_type, "lbl_type");
            this.lbl_type.Name = "lbl_type";
            // 
            // lbl_typeValue
            // 
            resources.ApplyResources(this.lbl_typeValue, "lbl_typeValue");
            this.lbl_typeValue.Name = "lbl_typeValue";
            // 
            // lbl_dateTime
            // 
            resources.ApplyResources(this.lbl_dateTime, "lbl_dateTime");
            this.lbl_dateTime.Name = "lbl_dateTime";
            // 
            // lbl_dateTimeValue
            // 
            resources.ApplyResources(this.lbl_dateTimeValue, "lbl_dateTimeValue");
            this.lbl_dateTimeValue.Name = "lbl_dateTimeValue";
            // 
            // lbl_event
            // 
            resources.ApplyResources(this.lbl_event, "lbl_event");
            this.lbl_event.Name = "lbl_event";
            // 
            // lbl_eventValue
            // 
            resources.ApplyResources(this.lbl_eventValue, "lbl_eventValue");
            this.lbl_eventValue.Name = "lbl_eventValue";
            // 
            // lbl_details
            // 
            resources.ApplyResources(this.lbl_details, "lbl_details");
            this.lbl_details.Name = "lbl_details";
            // 
            // lbl_detailsValue
            // 
            resources.ApplyResources(this.lbl_detailsValue, "lbl_detailsValue");
            this.lbl_detailsValue.Name = "lbl_detailsValue";
            // 
            // lbl_result
            // 
            resources.ApplyResources(this.lbl_result, "lbl_result");
            this.lbl_result.Name = "lbl_result";
            // 
            // lbl_resultValue
            // 
            resources.ApplyResources(this.lbl_resultValue, "lbl_resultValue");
            this.lbl_resultValue.Name = "lbl_resultValue";
            // 
            // listView_settings
            // 
            this.listView_settings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader_setting,
            this.columnHeader_old,
            this.columnHeader_new});
            this.listView_settings.FullRowSelect = true;
            this.listView_settings.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView_settings.HideSelection = false;
            resources.ApplyResources(this.listView_settings, "listView_settings");
            this.listView_settings.Name = "listView_settings";
            this.listView_settings.UseCompatibleStateImageBehavior = false;
            this.listView_settings.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader_setting
            // 
            resources.ApplyResources(this.columnHeader_setting, "columnHeader_setting");
            // 
            // columnHeader_old
            // 
            resources.ApplyResources(this.columnHeader_old, "columnHeader_old");
            // 
            // columnHeader_new
            // 
            resources.ApplyResources(this.columnHeader_new, "columnHeader_new");
            // 
            // btn_ok
            // 
            resources.ApplyResources(this.btn_ok, "btn_ok");
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.UseVisualStyleBackColor = true;
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // EventLogForm
            // 
            this.AcceptButton = this.btn_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.listView_settings);
            this.Controls.Add(this.lbl_resultValue);
            this.Controls.Add(this.lbl_result);
            this.Controls.Add(this.lbl_detailsValue);
            this.Controls.Add(this.lbl_details);
            this.Controls.Add(this.lbl_eventValue);
            this.Controls.Add(this.lbl_event);
            this.Controls.Add(this.lbl_dateTimeValue);
            this.Controls.Add(this.lbl_dateTime);
            this.Controls.Add(this.lbl_typeValue);
            this.Controls.Add(this.lbl_type);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EventLogForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbl_type;
        private System.Windows.Forms.Label lbl_typeValue;
        private System.Windows.Forms.Label lbl_dateTime;
        private System.Windows.Forms.Label lbl_dateTimeValue;
        private System.Windows.Forms.Label lbl_event;
        private System.Windows.Forms.Label lbl_eventValue;
        private System.Windows.Forms.Label lbl_details;
        private System.Windows.Forms.Label lbl_detailsValue;
        private System.Windows.Forms.Label lbl_result;
        private System.Windows.Forms.Label lbl_resultValue;
        private System.Windows.Forms.ListView listView_settings;
        private System.Windows.Forms.ColumnHeader columnHeader_setting;
        private System.Windows.Forms.ColumnHeader columnHeader_old;
        private System.Windows.Forms.ColumnHeader columnHeader_new;
        private System.Windows.Forms.Button btn_ok;
    }
}
