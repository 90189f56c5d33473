namespace Jalrovik.CounterTool.Gui
{
    partial class WaitingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.progressBar_waitForm = new System.Windows.Forms.ProgressBar();
            this.lbl_processing = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBar_waitForm
            // 
            this.progressBar_waitForm.Location = new System.Drawing.Point(47, 58);
            this.progressBar_waitForm.Margin = new System.Windows.Forms.Padding(4);
            this.progressBar_waitForm.Name = "progressBar_waitForm";
            this.progressBar_waitForm.Size = new System.Drawing.Size(267, 28);
            this.progressBar_waitForm.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar_waitForm.TabIndex = 0;
            // 
            // lbl_processing
            // 
            this.lbl_processing.AutoSize = true;
            this.lbl_processing.Location = new System.Drawing.Point(20, 27);
            this.lbl_processing.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_processing.Name = "lbl_processing";
            this.lbl_processing.Size = new System.Drawing.Size(90, 17);
            this.lbl_processing.TabIndex = 1;
            this.lbl_processing.Text = "Processing...";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.lbl_processing);
            this.panel1.Controls.Add(this.progressBar_waitForm);
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 117);
            this.panel1.TabIndex = 2;
            // 
            // WaitingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(359, 119);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "WaitingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WaitingForm";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar_waitForm;
        private System.Windows.Forms.Label lbl_processing;
        private System.Windows.Forms.Panel panel1;
    }
}
