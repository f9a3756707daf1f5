/*
 * Connects the explorer-window ribbon to the add-in's shared plugin object and forwards the
 * ribbon's button clicks to it. On load the ribbon stores itself in the plugin if the plugin
 * already exists. If it does not, a WinForms timer retries every half second until registration
 * succeeds. The click handlers open settings, run synchronization, mark or sync the selected
 * items, and show a list of the loaded ribbons.
 */
namespace QIOutlookAddIn
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Microsoft.Office.Core;
    using Microsoft.Office.Tools.Ribbon;
    using Office = Microsoft.Office.Core;

    public partial class ExplorerRibbon : RibbonBase
    {
        /// <summary>
        /// Created in ExplorerRibbon_Load, not by the designer, so it is null until the ribbon has
        /// loaded.
        /// </summary>
        private Timer ExplorerRibbonTimer;

        private IContainer components;
        internal RibbonTab tabQISendReceive;
        internal RibbonGroup groupQI;
        public RibbonToggleButton ribtnIncludeToSync;
        private RibbonTab tabQICalendar;
        internal RibbonGroup group1;
        public RibbonToggleButton ribtnIncludeToSyncC;

        public ExplorerRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize ExplorerRibbon

        /// <summary>
        /// On success the plugin gets this ribbon and the timer stops. Otherwise the timer is armed
        /// at 500 ms, so each tick calls this method again until the plugin exists.
        /// </summary>
        private void InitExplorerRibbon()
        {
            try
            {
                if (ThisAddIn.oPlugin != null)
                {
                    ThisAddIn.oPlugin.oExplRibbon = this;
                    this.ExplorerRibbonTimer.Enabled = false;
                }
                else
                {
                    // Timer init (wait 0.5 sec, ExplorerRibbon port)
                    this.ExplorerRibbonTimer.Interval = 500;
                    this.ExplorerRibbonTimer.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
            }
        }
        #endregion

        #region Win API

        /// <summary>
        /// Fires every 500 ms while the plugin is missing, and writes a log line on each retry.
        /// </summary>
        private void ExplorerRibbonTimer_Tick(object myObject, EventArgs myEventArgs)
        {
            try
            {
                ThisAddIn.oPlugin.AddStringToLog("ExplorerRibbonTimer_Tick: InitExplorerRibbon", true);
                this.InitExplorerRibbon();
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
            }
        }

        #endregion Draw  

        private void ExplorerRibbon_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            // The timer must exist before InitExplorerRibbon runs, because that method enables or
            // disables it.
            this.ExplorerRibbonTimer = new System.Windows.Forms.Timer();
            this.ExplorerRibbonTimer.Enabled = false;
            this.ExplorerRibbonTimer.Tick += new System.EventHandler(this.ExplorerRibbonTimer_Tick);

            this.InitExplorerRibbon();
        }

        // Settings
        private void ribtnSettings_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ThisAddIn.oPlugin.ShowPluginSettings();
        }

        private void ribtnSynchronize_Click(object sender, RibbonControlEventArgs e)
        {
            ThisAddIn.oPlugin.DoQISynchronization(false);
        }

        private void ribtnMarkToSynchronization_Click(object sender, RibbonControlEventArgs e)
        {
            if (sender is RibbonToggleButton)
            {
                RibbonToggleButton curButton = (RibbonToggleButton)sender;
                // A checked button sends msoButtonUp and an unchecked one sends msoButtonDown.
                // SetSynchronize can change the state through the ref parameter.
                Office.MsoButtonState myResultState = (curButton.Checked) ? Office.MsoButtonState.msoButtonUp : Office.MsoButtonState.msoButtonDown;
                ThisAddIn.oPlugin.SetSynchronize(ref myResultState, false, ThisAddIn.oPlugin.oActiveExplorer.Selection, true);
                // Shows the state SetSynchronize returned: checked only when that state is
                // msoButtonDown.
                this.ribtnIncludeToSync.Checked = (myResultState == Office.MsoButtonState.msoButtonDown);
            }
        }

        private void btnSyncSelItem_Click(object sender, RibbonControlEventArgs e)
        {
            bool myResult = false;
            // Acts on the active explorer, which the plugin looks up at click time.
            ThisAddIn.oPlugin.SyncSelItem(ref myResult, ThisAddIn.oPlugin.oActiveExplorer);
        }

        private void button1_Click(object sender, RibbonControlEventArgs e)
        {
            string mystr = "";

            // Adds one line per ribbon with its name and RibbonId, then one line per tab with its
            // OfficeId.
            foreach (IRibbonExtension ribbon in Globals.Ribbons)
            {
                // The cast throws if an entry in Globals.Ribbons is not an OfficeRibbon.
                OfficeRibbon officeRibbon = (OfficeRibbon)ribbon;
                mystr += "Ribbon: " + officeRibbon.Name + ", RibbonId: " + officeRibbon.RibbonId.ToString() + "\n";
                foreach (RibbonTab tab in officeRibbon.Tabs)
                {
                    mystr += "Tab: " + tab.Name + ", OfficeId " + tab.ControlId.OfficeId.ToString() + "\n";
                }
            }

            MessageBox.Show(mystr);
        }
    }
}
