/*
 * A modal dialog that lists logged events in a read-only three-column grid (type, date and time,
 * result), in reverse of their stored order. The constructor sets right-to-left layout and
 * localized captions, then builds the grid through a WaitingForm; the Refresh button rebuilds it
 * the same way. A right-click on a row shows a context menu kept inside the screen's working area
 * and records that row's index. The menu item maps the index back to a position in logHistory and
 * opens an EventLogForm for that entry, so the grid load and the lookup share logHistory.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using Jalrovik.CounterTool.Controller;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;

using CoreCommon = Jalrovik.CoreServices.Common.Localization.CommonStringResourceManager;

namespace Jalrovik.CounterTool.Gui
{
  public class EventLogs : Form
  {
    #region --- VARIABLES ---
    /// <summary>
    /// Static, so each new instance reassigns the same shared manager in its constructor.
    /// </summary>
    public static ResourceManager resmgr;
    /// <summary>
    /// Entries from the last grid load; stays null if DataController.GetEntries returned null, and
    /// the right-click handler then ignores clicks.
    /// </summary>
    private LogHistory logHistory;
    private string dateTime;
    /// <summary>
    /// Grid row index of the last right-clicked row; grid rows run in reverse of LogEventHistory,
    /// so this is not a list position.
    /// </summary>
    private int index;
    private DataTable dt = new DataTable();

    private System.ComponentModel.IContainer components;
    private DataGridView dataGridViewEventLog;
    private Button btn_cancel;
    private Button btn_Refresh;
    private ContextMenuStrip contextMenuStripView;
    private ToolStripMenuItem viewLogDetailsToolStripMenuItem;
    #endregion

    #region  --- CONSTRUCTOR ---     
    public EventLogs()
    {
      InitializeComponent();
      resmgr = CoreCommon.StringResourceManager;
      SetRtlView();
      GetLocalization();
      
      // ShowDialog blocks until the waiting dialog closes, so the constructor returns only after
      // that dialog finishes.
      using (var waitingForm = new WaitingForm(InitializeGridView))
      {
        waitingForm.ShowDialog(this);
      }
     
    }
    #endregion

    #region --- METHODS ---

    public void SetRtlView()
    {
      if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
      {
        this.RightToLeft = RightToLeft.Yes;
        this.RightToLeftLayout = true;
        this.dataGridViewEventLog.RightToLeft = RightToLeft.Yes;
      }
    }
    
    private void btn_cancel_Clicked(object sender, EventArgs e)
    {
      this.Close();
    }
    
    public void GetLocalization()
    {
      this.Text = resmgr.GetString("lbl_eventLogs");
      this.btn_cancel.Text = resmgr.GetString("btn_cancel");
      this.btn_Refresh.Text = resmgr.GetString("btn_refresh");
      this.viewLogDetailsToolStripMenuItem.Text = resmgr.GetString("btn_view");
    }
    
    public void InitializeGridView()
    {
      // The grid is detached and emptied before reloading, so it shows no stale rows while the new
      // entries are read.
      dt = null;
      logHistory = null;

      this.dataGridViewEventLog.DataSource = null;
      this.dataGridViewEventLog.Rows.Clear();
      this.dataGridViewEventLog.Refresh();

      System.Threading.Thread.Sleep(1500);

      dt = new DataTable();
      logHistory = DataController.GetEntries();

      // Headers are localized strings, so columns are addressed by position below: 0 type, 1 date
      // and time, 2 result.
      this.dt.Columns.Add(resmgr.GetString("lbl_type")); 
      this.dt.Columns.Add(resmgr.GetString("lbl_date_and_time"));       
      this.dt.Columns.Add(resmgr.GetString("lbl_result"));

      if (logHistory != null)
      {
        // Reversed order: with 5 entries, grid row 0 holds entry 4 and row 4 holds entry 0;
        // GetSelectedEventLog(int) undoes this.
        foreach (var item in logHistory.LogEventHistory.Reverse())
        {
          this.dt.NewRow();
          // History and Result go through StringController to get a resource key, which resmgr
          // then turns into display text.
          this.dt.Rows.Add(resmgr.GetString(StringController.GetString(item.History)), item.DateAndTime, resmgr.GetString(StringController.GetString(item.Result)));
        }
      }
      
      this.dataGridViewEventLog.DataSource = this.dt;
      this.dataGridViewEventLog.RowHeadersVisible = false;
      this.dataGridViewEventLog.ClearSelection();

      // Sorting is turned off so a row's index keeps matching the reversed list order that the
      // detail lookup relies on.
      foreach (DataGridViewColumn column in this.dataGridViewEventLog.Columns)
      {
        column.SortMode = DataGridViewColumnSortMode.NotSortable;
      }

      this.dataGridViewEventLog.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewEventLog.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.dataGridViewEventLog.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
    }     

    private void btn_Refresh_Click(object sender, EventArgs e)
    {
      using (var waitingForm = new WaitingForm(InitializeGridView))
      {
        waitingForm.ShowDialog(this);
      }     
    }


    /// <summary>
    /// Reuses an open form named "EventLogs" if one exists; otherwise it creates a new modal
    /// instance that is disposed when closed.
    /// </summary>
    public void Opened()
    {
      System.Threading.Thread.Sleep(1500);
      string formName = "EventLogs";
      var result = Application.OpenForms.Cast<Form>().Where(x => x.Name == formName).FirstOrDefault();

      if (result != null)
      {
        result.Show();
        return;
      }

      using (EventLogs eventLogsForm = new EventLogs())
      {
        eventLogsForm.FormBorderStyle = FormBorderStyle.FixedDialog;
        eventLogsForm.ShowDialog();
      }
    }

    private void dataGridViewEventLog_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      // RowIndex >= 0 skips the column header row.
      if (e.Button == MouseButtons.Right && logHistory != null && e.RowIndex >= 0)
      {         

        if (this.dataGridViewEventLog.Rows[e.RowIndex] != null)
        {
          // The menu opens 1 px right of the cursor and flips left or up when space runs out, e.g.
          // working area right edge 1920, cursor X 1850, menu width 150: remaining 70 <= 150, so X
          // becomes 1850 - 150 - 1 = 1699.
          var p = new Point(Cursor.Position.X + 1, Cursor.Position.Y);

          var workingArea = Screen.GetWorkingArea(Cursor.Position);
          var remainingSpaceX = workingArea.Right - Cursor.Position.X;
          var remainingSpaceY = workingArea.Bottom - Cursor.Position.Y;

          if (remainingSpaceX <= this.contextMenuStripView.Size.Width)
          {
            p = new Point(Cursor.Position.X - this.contextMenuStripView.Width - 1, p.Y);
          }
          if (remainingSpaceY <= this.contextMenuStripView.Size.Height)
          {
            p = new Point(p.X, Cursor.Position.Y - this.contextMenuStripView.Height - 1);
          }

          this.contextMenuStripView.Show(p);
        }        

        dataGridViewEventLog.ClearSelection();
        dataGridViewEventLog.Rows[e.RowIndex].Selected = true;
        // Cell 1 is the date-and-time column.
        this.dateTime = dataGridViewEventLog.Rows[e.RowIndex].Cells[1].Value.ToString();        
        index = e.RowIndex; 
      }
    }
    private void viewLogDetailsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The entry is found by the recorded row index.
      using (EventLogForm eventLogForm = new EventLogForm(GetSelectedEventLog(index)))
      {
        eventLogForm.FormBorderStyle = FormBorderStyle.FixedDialog;
        eventLogForm.ShowDialog();
      }
    }

    /// <summary>
    /// Returns the last entry whose DateAndTime equals date, or a new empty LogEvent if none match.
    /// </summary>
    private LogEvent GetSelectedEventLog(string date)
    {
      LogEvent log = new LogEvent();

      foreach (var item in logHistory.LogEventHistory)
      {
        if (date.Equals(item.DateAndTime))
        {
          log = item;
        }
      }
      return log;
    }

    /// <summary>
    /// Returns the entry at position Count - 1 - index, e.g. Count 5 and row 0 give position 4; if
    /// no position matches, a new empty LogEvent is returned.
    /// </summary>
    private LogEvent GetSelectedEventLog(int index)
    {
      int ctr = 0;

      LogEvent log = new LogEvent();

      foreach (var item in logHistory.LogEventHistory)
      {
        if(ctr == logHistory.LogEventHistory.Count - 1 - index)
        {
          log = item;
          break;
        }
        ctr++;
      }
      return log;
    }
    #endregion

    #region --- DESIGNER ---
    /// <summary>
    /// The components container owns the context menu, so it is disposed here before the base form.
    /// </summary>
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventLogs));
      this.dataGridViewEventLog = new System.Windows.Forms.DataGridView();
      this.btn_cancel = new System.Windows.Forms.Button();
      this.btn_Refresh = new System.Windows.Forms.Button();
      this.contextMenuStripView = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.viewLogDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEventLog)).BeginInit();
      this.contextMenuStripView.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridViewEventLog
      // 
      this.dataGridViewEventLog.AllowUserToAddRows = false;
      this.dataGridViewEventLog.AllowUserToDeleteRows = false;
      this.dataGridViewEventLog.AllowUserToResizeColumns = false;
      this.dataGridViewEventLog.AllowUserToResizeRows = false;
      this.dataGridViewEventLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      resources.ApplyResources(this.dataGridViewEventLog, "dataGridViewEventLog");
      this.dataGridViewEventLog.Name = "dataGridViewEventLog";
      this.dataGridViewEventLog.ReadOnly = true;
      this.dataGridViewEventLog.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
      this.dataGridViewEventLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewEventLog.ShowEditingIcon = false;
      this.dataGridViewEventLog.TabStop = false;
      this.dataGridViewEventLog.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewEventLog_CellMouseClick);
      // 
      // btn_cancel
      // 
      resources.ApplyResources(this.btn_cancel, "btn_cancel");
      this.btn_cancel.Name = "btn_cancel";
      this.btn_cancel.UseVisualStyleBackColor = true;
      this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Clicked);
      // 
      // btn_Refresh
      // 
      resources.ApplyResources(this.btn_Refresh, "btn_Refresh");
      this.btn_Refresh.Name = "btn_Refresh";
      this.btn_Refresh.UseVisualStyleBackColor = true;
      this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
      // 
      // contextMenuStripView
      // 
      this.contextMenuStripView.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.contextMenuStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.viewLogDetailsToolStripMenuItem});
      this.contextMenuStripView.Name = "contextMenuStripView";
      resources.ApplyResources(this.contextMenuStripView, "contextMenuStripView");
      // 
      // viewLogDetailsToolStripMenuItem
      // 
      this.viewLogDetailsToolStripMenuItem.Name = "viewLogDetailsToolStripMenuItem";
      resources.ApplyResources(this.viewLogDetailsToolStripMenuItem, "viewLogDetailsToolStripMenuItem");
      this.viewLogDetailsToolStripMenuItem.Click += new System.EventHandler(this.viewLogDetailsToolStripMenuItem_Click);
      // 
      // EventLogs
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btn_Refresh);
      this.Controls.Add(this.btn_cancel);
      this.Controls.Add(this.dataGridViewEventLog);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EventLogs";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewEventLog)).EndInit();
      this.contextMenuStripView.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion
    
  }
}
