namespace QIOutlookAddIn
{
    partial class ExplorerRibbon
    {
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ribtnSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton ribtnSynchronize;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSyncSelItem;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;

        /// <summary>
        /// Explorer tab: settings, synchronise, include to sync (mail and calendar tab) and send
        /// the selected item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabQISendReceive = this.Factory.CreateRibbonTab();
            this.groupQI = this.Factory.CreateRibbonGroup();
            this.ribtnSettings = this.Factory.CreateRibbonButton();
            this.ribtnSynchronize = this.Factory.CreateRibbonButton();
            this.ribtnIncludeToSync = this.Factory.CreateRibbonToggleButton();
            this.btnSyncSelItem = this.Factory.CreateRibbonButton();
            this.button1 = this.Factory.CreateRibbonButton();
            this.tabQICalendar = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.ribtnIncludeToSyncC = this.Factory.CreateRibbonToggleButton();
            this.tabQISendReceive.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabQISendReceive.ControlId.OfficeId = "TabSendReceive";
            this.tabQISendReceive.Groups.Add(this.groupQI);
            this.tabQISendReceive.Name = "tabQISendReceive";
            this.groupQI.Label = "QI";
            this.groupQI.Name = "groupQI";
            this.groupQI.Items.Add(this.ribtnSettings);
            this.groupQI.Items.Add(this.ribtnSynchronize);
            this.groupQI.Items.Add(this.ribtnIncludeToSync);
            this.groupQI.Items.Add(this.btnSyncSelItem);
            this.groupQI.Items.Add(this.button1);
            this.ribtnSettings.Image = global::QIOutlookAddIn.Properties.Resources.Settings;
            this.ribtnSettings.Name = "ribtnSettings";
            this.ribtnSettings.ShowImage = true;
            this.ribtnSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ribtnSettings_Click);
            this.ribtnSynchronize.Image = global::QIOutlookAddIn.Properties.Resources.SyncVse;
            this.ribtnSynchronize.Name = "ribtnSynchronize";
            this.ribtnSynchronize.ShowImage = true;
            this.ribtnSynchronize.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ribtnSynchronize_Click);
            this.ribtnIncludeToSync.Image = global::QIOutlookAddIn.Properties.Resources.IncToSync;
            this.ribtnIncludeToSync.Name = "ribtnIncludeToSync";
            this.ribtnIncludeToSync.ShowImage = true;
            this.ribtnIncludeToSync.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ribtnMarkToSynchronization_Click);
            this.btnSyncSelItem.Image = global::QIOutlookAddIn.Properties.Resources.SendToQI;
            this.btnSyncSelItem.Name = "btnSyncSelItem";
            this.btnSyncSelItem.ShowImage = true;
            this.btnSyncSelItem.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSyncSelItem_Click);
            this.button1.Name = "button1";
            this.button1.Visible = false;
            this.button1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button1_Click);
            this.tabQICalendar.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tabQICalendar.ControlId.OfficeId = "TabCalendar";
            this.tabQICalendar.Groups.Add(this.group1);
            this.tabQICalendar.Name = "tabQICalendar";
            this.group1.Label = "QI";
            this.group1.Name = "group1";
            this.group1.Items.Add(this.ribtnIncludeToSyncC);
            this.ribtnIncludeToSyncC.Image = global::QIOutlookAddIn.Properties.Resources.IncToSync;
            this.ribtnIncludeToSyncC.Name = "ribtnIncludeToSyncC";
            this.ribtnIncludeToSyncC.ShowImage = true;
            this.ribtnIncludeToSyncC.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.ribtnMarkToSynchronization_Click);
            this.Name = "ExplorerRibbon";
            this.RibbonType = "Microsoft.Outlook.Explorer";
            this.Tabs.Add(this.tabQISendReceive);
            this.Tabs.Add(this.tabQICalendar);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.ExplorerRibbon_Load);
        }
    }
}
