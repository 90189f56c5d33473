/*
 * Runs a supplied action on a background task behind a borderless window with a marquee progress
 * bar. The constructor applies localized text and right-to-left layout and rejects a null action.
 * OnLoad starts the task and, when it finishes, sets DialogResult on the UI thread: Abort if it
 * faulted, otherwise OK. A form shown with ShowDialog closes on that assignment.
 */
using log4net;
using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Jalrovik.CoreServices.Common.Localization;
using System.Threading.Tasks;


namespace Jalrovik.CounterTool.Gui
{
    public partial class WaitingForm : Form
    {
        internal static ILog logger = LogManager.GetLogger("cntrMntr.log");
        public static ResourceManager resmgr = Jalrovik.CoreServices.Common.Localization.CommonStringResourceManager.StringResourceManager;

        public Action Worker { get; set; }
        public WaitingForm(Action worker)
        {
            InitializeComponent();

            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                panel1.RightToLeft = RightToLeft.Yes;
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
                // Moves the label toward the right edge for RTL; with the designer panel width 356
                // and label width 90 this gives 251.
                int xPoint = panel1.Width - lbl_processing.Width - 15;
                lbl_processing.Location = new System.Drawing.Point(xPoint, 22);
            }

            lbl_processing.Text = resmgr.GetString("wait_processing");

            if (worker == null) { throw new ArgumentNullException(); }

            Worker = worker;
        }

        protected override void OnLoad(EventArgs e)
        {
            logger.Info("Progress bar initiated");

            try
            {
                base.OnLoad(e);

                // The continuation runs on the UI synchronization context captured here, so
                // setting DialogResult happens on the form's thread.
                Task.Factory.StartNew(Worker).ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        // The task's AggregateException wraps what the worker threw; only the
                        // first inner message is logged.
                        logger.Error("Exception Worker: " + t.Exception.InnerException.Message);
                    }
                    t.Dispose();
                    DialogResult = t.IsFaulted ? DialogResult.Abort : DialogResult.OK;
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                // Catches failures from base.OnLoad or starting the task; exceptions thrown by the
                // worker itself surface only through the continuation.
                logger.Error("Exception OnLoad: " + ex.Message);
            }
        }
    }
}
