/*
 * Supplies Outlook with the add-in's ribbon XML and answers the ribbon callbacks, handing nearly
 * all real work to the shared ThisAddIn.oPlugin object. GetCustomUI picks an embedded XML resource
 * by ribbon ID. Ribbon_Load then stores the IRibbonUI, which the toggle click handlers later use
 * to invalidate a control so Outlook re-queries its state. Label and supertip callbacks read
 * localized strings from oPlugin.rs, and image callbacks convert embedded bitmaps through
 * ButtonHelper. Enabled, pressed and visible callbacks check control.Context (Inspector, Explorer
 * or Selection) before asking the plugin, and most COM objects fetched here are handed to
 * oPlugin.Release after use.
 */
using System;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using LANNELIATools;
using QIOutlookAddIn.Properties;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Office invokes GetCustomUI and the named callbacks through COM late binding, so the class
    /// has to be COM-visible for Outlook to reach them.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class Ribbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Set only by Ribbon_Load. It stays null until then, so the InvalidateControl calls in the
        /// toggle click handlers depend on Ribbon_Load having run first.
        /// </summary>
        public Microsoft.Office.Core.IRibbonUI ribbon;
        /// <summary>
        /// Converts the Properties.Resources bitmaps into the IPictureDisp form that the image
        /// callbacks must return. It is created in the constructor, before any image callback can
        /// run.
        /// </summary>
        private ButtonHelper buttonHelper;

        /// <summary>
        /// When the plugin object already exists, the constructor registers this instance as
        /// oPlugin.oXMLRibbon and runs the explorer selection-change handler so the explorer
        /// buttons are recomputed. When oPlugin is still null, neither step happens here.
        /// </summary>
        public Ribbon()
        {
            buttonHelper = new ButtonHelper();
            // redraw the active explorer buttons after the Outlook code is completed
            if (ThisAddIn.oPlugin != null)
            {
                ThisAddIn.oPlugin.oXMLRibbon = this;
                ThisAddIn.oPlugin.oActiveExplorer_SelectionChange();
            }
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Outlook calls this once per window type with a ribbon ID. The switch matches IDs
        /// exactly, so "Microsoft.Outlook.Mail.Read" yields EmailReadRibbon.xml. Any other ID
        /// returns null, which gives that window type no custom UI. A resource name that
        /// GetResourceText cannot find also returns null.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string retVal;

            switch (ribbonID)
            {
                case "Microsoft.Outlook.Explorer":
                    retVal = GetResourceText("QIOutlookAddIn.ExplorerRibbon.xml");
                    break;
                case "Microsoft.Outlook.Appointment":
                    retVal = GetResourceText("QIOutlookAddIn.AppointmentRibbon.xml");
                    break;
                case "Microsoft.Outlook.Mail.Compose":
                    retVal = GetResourceText("QIOutlookAddIn.EmailRibbon.xml");
                    break;
                case "Microsoft.Outlook.Mail.Read":
                    retVal = GetResourceText("QIOutlookAddIn.EmailReadRibbon.xml");
                    break;
                default:
                    retVal = null;
                    break;
            }
            return retVal;
        }

        #endregion

        #region Ribbon Callbacks

        /// <summary>
        /// This is the onLoad callback. Unlike the constructor, it uses oPlugin without a null
        /// check when writing the culture names to the plugin log.
        /// </summary>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
            ThisAddIn.oPlugin.AddStringToLog(string.Format("Ribbon_Load - check culture - CurrentCulture: {0}, CurrentUICulture: {1}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name), false);
        }


        /// <summary>
        /// Each button follows the same pattern: the label and supertip come from resource keys in
        /// oPlugin.rs, the image comes from Properties.Resources, and the click forwards to a
        /// plugin method.
        /// </summary>
        public string btnSelectEmail_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSelectEmail"); }
        public string btnSelectEmail_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSelectEmailHint"); }
        public stdole.IPictureDisp btnSelectEmail_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SelectContact); }
        public void btnSelectEmail_Click(Microsoft.Office.Core.IRibbonControl control) { ThisAddIn.oPlugin.ShowSelectEmail(); }


        public string toggleButtonSynchronize_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strIncludeToSync"); }
        public string toggleButtonSynchronize_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strIncludeToSyncHint"); }
        public stdole.IPictureDisp toggleButtonSynchronize_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.IncToSync); }
        /// <summary>
        /// Enabled only when the control sits in an Inspector window; a null control or any other
        /// context gives false without consulting the plugin.
        /// </summary>
        public bool toggleButtonSynchronize_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { bool bEnabled = false; if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Inspector)){bEnabled = ThisAddIn.oPlugin.GetEnabledIncludeToSync(); } return bEnabled; }
        /// <summary>
        /// Starts from msoButtonUp and lets SetSynchronize set the state for the inspector's item.
        /// The button shows pressed only when the state comes back as msoButtonDown, and the
        /// inspector reference is released afterwards.
        /// </summary>
        public bool toggleButtonSetSynchronize_GetPressed(Microsoft.Office.Core.IRibbonControl control)
        {
            // Contexts other than an Inspector, and a null control, report the toggle as pressed.
            bool result = true;
            if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Inspector))
            {
                Microsoft.Office.Interop.Outlook.Inspector oInspector = control.Context as Microsoft.Office.Interop.Outlook.Inspector;
                bool bUpdateRibbon;
                Microsoft.Office.Core.MsoButtonState state = Microsoft.Office.Core.MsoButtonState.msoButtonUp;
                ThisAddIn.oPlugin.SetSynchronize(ref state, out bUpdateRibbon, true, null, oInspector, false, true);
                result = state == Microsoft.Office.Core.MsoButtonState.msoButtonDown;
                ThisAddIn.oPlugin.Release(oInspector, 0, false);
                oInspector = null;
            }
            return result;
        }
        /// <summary>
        /// bPressed true is mapped to msoButtonUp and false to msoButtonDown, and SetSynchronize
        /// may change oState by ref. If the resulting state disagrees with bPressed, for example
        /// when bPressed is true but msoButtonUp comes back, the control is invalidated so Outlook
        /// calls GetPressed again and shows the real state.
        /// </summary>
        public void toggleButtonSynchronize_Click(Microsoft.Office.Core.IRibbonControl control, ref bool bPressed)
        {
            if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Inspector))
            {
                MsoButtonState oState = (bPressed == true ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown);
                ThisAddIn.oPlugin.SetSynchronize(ref oState, false, (control.Context as Microsoft.Office.Interop.Outlook.Inspector), true);
                if(bPressed != (oState == MsoButtonState.msoButtonDown))
                    this.ribbon.InvalidateControl(control.Id);
            }
        }
        /// <summary>
        /// The calendar, contact and task buttons differ only in the string code they pass to
        /// DoQISynchronization. Each also has its own label and supertip keys.
        /// </summary>
        public void ribtnSynchronizeCalendar_Click(Microsoft.Office.Core.IRibbonControl control) { ThisAddIn.oPlugin.DoQISynchronization(false, "1"); }
        public string ribtnSynchronizeCalendar_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationCalendar"); }
        public string ribtnSynchronizeCalendar_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationCalendarHint"); }
        public string ribtnSynchronizeContact_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationContact"); }
        public string ribtnSynchronizeContact_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationContactHint"); }
        public void ribtnSynchronizeContact_Click(Microsoft.Office.Core.IRibbonControl control) { ThisAddIn.oPlugin.DoQISynchronization(false, "2"); }
        public string ribtnSynchronizeTask_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationTask"); }
        public string ribtnSynchronizeTask_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationTaskHint"); }
        public void ribtnSynchronizeTask_Click(Microsoft.Office.Core.IRibbonControl control) { ThisAddIn.oPlugin.DoQISynchronization(false, "4"); }
        /// <summary>
        /// The task sync button is enabled only when Outlook's major version is 14 or higher.
        /// </summary>
        public bool ribtnSynchronizeTask_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { return (ThisAddIn.oPlugin.OutlookMajorVersion >= 14); }
        public string btnSyncSelItem_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItem"); }
        public string btnSyncSelItem_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItemHint"); }
        public stdole.IPictureDisp btnSyncSelItem_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SendToQI); }
        /// <summary>
        /// Unlike the other click handlers, this one takes an object rather than an IRibbonControl
        /// and works on oOutlook.ActiveInspector(). bStop starts false and is passed by ref, but
        /// its resulting value is not read here.
        /// </summary>
        public void btnSyncSelItem_Click(object sender) 
        {
            bool bStop = false;
            ThisAddIn.oPlugin.SyncSelItem(ref bStop, ThisAddIn.oPlugin.oOutlook.ActiveInspector()); 
        }

        public string btnSendEmailToQI_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItem"); }
        public string btnSendEmailToQI_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItemHint"); }
        public stdole.IPictureDisp btnSendEmailToQI_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SendToQI); }
        /// <summary>
        /// Sends the mail item open in the current inspector. Other contexts and non-mail items do
        /// nothing. The mail item is released before the inspector that owns it, and control itself
        /// is not null-checked.
        /// </summary>
        public void btnSendEmailToQI_Click(Microsoft.Office.Core.IRibbonControl control) 
        {
            if (control.Context is Microsoft.Office.Interop.Outlook.Inspector)
            {
                Microsoft.Office.Interop.Outlook.Inspector oCurrentWindow = control.Context as Microsoft.Office.Interop.Outlook.Inspector;
                if (oCurrentWindow.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    Microsoft.Office.Interop.Outlook.MailItem oMailItem = oCurrentWindow.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
                    ThisAddIn.oPlugin.DoSendEmailToQI(oMailItem);
                    ThisAddIn.oPlugin.Release(oMailItem, 0, false);
                    oMailItem = null;
                }
                ThisAddIn.oPlugin.Release(oCurrentWindow, 0, false);
                oCurrentWindow = null;
            }
        }

        public string ribtnSynchronize_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronization"); }
        public string ribtnSynchronize_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strDoSynchronizationHint"); }
        public stdole.IPictureDisp ribtnSynchronize_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SyncVse); }
        /// <summary>
        /// Calls the overload without a code string, unlike the calendar, contact and task buttons.
        /// </summary>
        public void ribtnSynchronize_Click(Microsoft.Office.Core.IRibbonControl control) 
        {
            // synchronization
            ThisAddIn.oPlugin.DoQISynchronization(false); 
        }
        public string ribtnSettings_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSettings"); }
        public string ribtnSettings_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSettingsHint"); }
        public stdole.IPictureDisp ribtnSettings_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.Settings); }
        public void ribtnSettings_Click(Microsoft.Office.Core.IRibbonControl control) { ThisAddIn.oPlugin.ShowPluginSettings(); }
        public string ribtnIncludeToSync_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strIncludeToSync"); }
        public string ribtnIncludeToSync_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strIncludeToSyncHint"); }
        public stdole.IPictureDisp ribtnIncludeToSync_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.IncToSync); }
        /// <summary>
        /// Enabled only in an Explorer or Selection context; control is dereferenced without a null
        /// check.
        /// </summary>
        public bool ribtnIncludeToSync_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { bool bEnabled = false; if ((control.Context is Microsoft.Office.Interop.Outlook.Explorer) || (control.Context is Microsoft.Office.Interop.Outlook.Selection)) { bEnabled = ThisAddIn.oPlugin.GetEnabledIncludeToSync(); } return bEnabled; }
        /// <summary>
        /// Mirrors the inspector GetPressed but reads the selection through
        /// oPlugin.GetExplorerSelection and passes it in place of the inspector. The selection is
        /// released right after SetSynchronize, and msoButtonDown means pressed.
        /// </summary>
        public bool ribtnIncludeToSync_GetPressed(Microsoft.Office.Core.IRibbonControl control)
        {
            // A null control or an unrelated context reports pressed.
            bool bPressed = true;
            if (control != null)
            {
                if ((control.Context is Microsoft.Office.Interop.Outlook.Explorer) || (control.Context is Microsoft.Office.Interop.Outlook.Selection))
                {
                    bool bUpdateRibbon;
                    MsoButtonState oState = MsoButtonState.msoButtonUp;
                    Microsoft.Office.Interop.Outlook.Selection oSel = ThisAddIn.oPlugin.GetExplorerSelection();
                    ThisAddIn.oPlugin.SetSynchronize(ref oState, out bUpdateRibbon, true, oSel, null, false, true);
                    ThisAddIn.oPlugin.Release(oSel, 0, false);
                    oSel = null;
                    bPressed = (oState == MsoButtonState.msoButtonDown);
                }
            }
            return bPressed;
        }
        /// <summary>
        /// Here bPressed is passed by value. The selection comes from oPlugin.oActiveExplorer
        /// rather than from control.Context. The same rule applies as in the inspector toggle: when
        /// SetSynchronize's resulting state disagrees with bPressed, the control is invalidated so
        /// Outlook redraws it.
        /// </summary>
        public void ribtnIncludeToSync_Click(Microsoft.Office.Core.IRibbonControl control, Boolean bPressed)
        {
            if (control != null)
            {
                if ((control.Context is Microsoft.Office.Interop.Outlook.Explorer) || (control.Context is Microsoft.Office.Interop.Outlook.Selection))
                {
                    MsoButtonState oState = (bPressed == true ? MsoButtonState.msoButtonUp : MsoButtonState.msoButtonDown);
                    Microsoft.Office.Interop.Outlook.Explorer oExplorer = ThisAddIn.oPlugin.oActiveExplorer;
                    Microsoft.Office.Interop.Outlook.Selection oSel = oExplorer.Selection;
                    ThisAddIn.oPlugin.SetSynchronize(ref oState, false, oSel, true);
                    ThisAddIn.oPlugin.Release(oSel, 0, false);
                    oSel = null;
                    // Only the selection goes through Release; the explorer reference is just
                    // dropped.
                    oExplorer = null;
                    if (bPressed != (oState == MsoButtonState.msoButtonDown))
                        this.ribbon.InvalidateControl(control.Id);
                }
            }
            // Assigning null only affects the local parameter and does not touch the caller's
            // reference.
            control = null;
        }


        public string ribtnSyncSelItem_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItem"); }
        public string ribtnSyncSelItem_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncSelItemHint"); }
        public stdole.IPictureDisp ribtnSyncSelItem_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SendToQI); }
        /// <summary>
        /// Enabled only when the control is in an Explorer or Selection context and the plugin
        /// reports that sending to QI is possible.
        /// </summary>
        public bool ribtnSyncSelItem_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { bool bEnabled = false; if (control != null) { if ((control.Context is Microsoft.Office.Interop.Outlook.Explorer) || (control.Context is Microsoft.Office.Interop.Outlook.Selection)) { bEnabled = ThisAddIn.oPlugin.GetEnabledSendToQI(); } } return bEnabled; }
        /// <summary>
        /// Every sync button sharing this callback is disabled while oPlugin.QISyncRuns is true.
        /// The IDs "ribtnSynchronizeTasks" and "ribtnSynchronizeTask" also need Outlook 14 or
        /// later. For example, with no sync running, version 12 and ID "ribtnSynchronizeTask", the
        /// result is false.
        /// </summary>
        public bool Sync_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { bool bEnabled = !ThisAddIn.oPlugin.QISyncRuns; if (bEnabled) { if (control != null) { if ((control.Id == "ribtnSynchronizeTasks") || (control.Id == "ribtnSynchronizeTask")) { bEnabled = ((ThisAddIn.oPlugin.OutlookMajorVersion >= 14) & bEnabled); } } } return bEnabled; }
        /// <summary>
        /// The first selected item alone picks the branch. A mail item first sends one mail or the
        /// whole selection to QI. An empty selection or a non-mail first item falls back to
        /// SyncSelItem on the active explorer. The selection object itself is not released here.
        /// </summary>
        public void ribtnSyncSelItem_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.Selection oSel = ThisAddIn.oPlugin.oActiveExplorer.Selection;
            if ((oSel != null) && (oSel.Count >= 1) && (oSel[1] is Microsoft.Office.Interop.Outlook.MailItem))
            {
                // A single mail uses the one-item DoSendEmailToQI overload; several use the array
                // overload.
                if (oSel.Count == 1)
                {
                    Microsoft.Office.Interop.Outlook.MailItem oMail = oSel[1] as Microsoft.Office.Interop.Outlook.MailItem;
                    ThisAddIn.oPlugin.DoSendEmailToQI(oMail);
                    ThisAddIn.oPlugin.Release(oMail, 0, false);
                    oMail = null;
                }
                else
                {
                    // Outlook collections are 1-based while the array is 0-based. With three items
                    // selected, oSel[1] through oSel[3] fill oMailItems[0] through oMailItems[2].
                    Microsoft.Office.Interop.Outlook.MailItem[] oMailItems = new Microsoft.Office.Interop.Outlook.MailItem[oSel.Count];
                    for (int i = 0; i < oSel.Count; i++)
                        oMailItems[i] = oSel[i + 1] as Microsoft.Office.Interop.Outlook.MailItem;
                    ThisAddIn.oPlugin.DoSendEmailToQI(oMailItems);
                    // Each array entry is released only after DoSendEmailToQI has returned, so the
                    // plugin works on live references.
                    for (int i = 0; i < oMailItems.Length; i++)
                    {
                        Microsoft.Office.Interop.Outlook.MailItem oMail = oMailItems[i];
                        ThisAddIn.oPlugin.Release(oMail, 0, false);
                        oMail = null;
                    }
                }
            }
            else
            {
                bool bStop = false;
                ThisAddIn.oPlugin.SyncSelItem(ref bStop, ThisAddIn.oPlugin.oActiveExplorer);
            }
        }


        public string ribtnSelContactFromQI_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSelContactFromQI"); }
        public string ribtnSelContactFromQI_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSelContactFromQIHint"); }
        public stdole.IPictureDisp ribtnSelContactFromQI_GetImage(Microsoft.Office.Core.IRibbonControl control) { return buttonHelper.ImageToIPictureDisp(QIOutlookAddIn.Properties.Resources.SendFromQI); }
        /// <summary>
        /// Unlike the similar callbacks, this one accepts only an Explorer context and not a
        /// Selection.
        /// </summary>
        public bool ribtnSelContactFromQI_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { bool bEnabled = false; if (control.Context is Microsoft.Office.Interop.Outlook.Explorer) { bEnabled = ThisAddIn.oPlugin.GetEnabledSendToQI(); } return bEnabled; }
        /// <summary>
        /// Opens the dialog modally; the using block disposes it once the dialog closes.
        /// </summary>
        public void ribtnSelContactFromQI_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            using (SendContactToOutlook oValueDialog = new SendContactToOutlook())
                oValueDialog.ShowDialog();
        }

        public string ribtnSyncMailFlags_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncMailFlags"); }
        public string ribtnSyncMailFlags_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strSyncMailFlagsHint"); }
        /// <summary>
        /// Acts only when the active explorer's current folder has "IPM.Note" as its default
        /// message class; other folders are ignored. The finally block only nulls the locals and
        /// does not release them.
        /// </summary>
        public void ribtnSyncMailFlags_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            Microsoft.Office.Interop.Outlook.Explorer oExplorer = null;
            Microsoft.Office.Interop.Outlook.MAPIFolder oFolder = null;
            oExplorer = ThisAddIn.oPlugin.oActiveExplorer;
            oFolder = oExplorer.CurrentFolder;
            try
            {
                if (oFolder.DefaultMessageClass == "IPM.Note")
                {
                    ThisAddIn.oPlugin.SyncEmailFlags(oFolder);
                }
            }
            finally
            {
                oExplorer = null; oFolder = null;
            }
        }
        /// <summary>
        /// The tab is visible only in an Explorer whose current folder is non-null and has
        /// "IPM.Note" as its default message class. Inspectors, a null control and other folders
        /// hide it.
        /// </summary>
        public bool tabView_GetVisible(Microsoft.Office.Core.IRibbonControl control) { 
            bool bVisible = false;
            if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Explorer)){
                MAPIFolder oFolder = null;
                Microsoft.Office.Interop.Outlook.Explorer oExplorer = null;
                try
                {
                    oExplorer = control.Context as Microsoft.Office.Interop.Outlook.Explorer;
                    oFolder = oExplorer.CurrentFolder;
                    if (oFolder != null && oFolder.DefaultMessageClass == "IPM.Note") bVisible = true;
                }
                finally { oExplorer = null; oFolder = null; }
            }
            return bVisible; 
        }
        /// <summary>
        /// Scans every field of the folder's current table view, from 1 to Count. The button is
        /// pressed when any field's schema name ends in "\EmailIsInQI" or its column label is "QI"
        /// or "EmailIsInQI". The loop never breaks early, so each field is visited and released.
        /// </summary>
        public bool ribtnShowMailFlagColumn_GetPressed(Microsoft.Office.Core.IRibbonControl control)
        {
            bool bPressed = false;
            if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Explorer))
            {
                MAPIFolder oFolder = null;
                TableView oTableView = null;
                ViewField oViewField = null;
                ViewFields oViewFields = null;
                ColumnFormat oColumnFormat = null;
                Explorer oExplorer = null;
                try
                {
                    oExplorer = control.Context as Explorer;
                    oFolder = oExplorer.CurrentFolder;
                    // Returning here still runs the finally block, so the folder and explorer
                    // references are cleaned up on this path too.
                    if ((oFolder == null) || (oFolder.DefaultMessageClass != "IPM.Note")) return bPressed;
                    // With an "as" cast, a view that is not a TableView leaves oTableView null.
                    // The next line then throws, and the outer catch shows the message and returns
                    // false.
                    oTableView = oFolder.CurrentView as TableView;
                    oViewFields = oTableView.ViewFields;
                    for (int i = 1; i <= oViewFields.Count; i++)
                    {
                        oViewField = oViewFields[i];
                        if (oViewField.ViewXMLSchemaName.EndsWith("\\EmailIsInQI") == true)
                        {
                            bPressed = true;
                        }
                        else
                        {
                            // Reading ColumnFormat sits in its own try, so a field whose format
                            // cannot be read is skipped rather than ending the scan.
                            try
                            {
                                oColumnFormat = oViewField.ColumnFormat;
                                if ((oColumnFormat.Label == "QI") || (oColumnFormat.Label == "EmailIsInQI")) bPressed = true;
                            }
                            catch { }
                            ThisAddIn.oPlugin.Release(oColumnFormat, 0, false); oColumnFormat = null;
                        }
                        ThisAddIn.oPlugin.Release(oViewField, 0, false); oViewField = null;
                    }
                }
                catch (System.Exception ex)
                {
                    // Any other failure is shown to the user, and the method returns the pressed
                    // value reached so far.
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // The finally block releases each COM reference still held, including the
                    // loop's last field and format when an exception cut the loop short.
                    oExplorer = null; ThisAddIn.oPlugin.Release(oFolder, 0, true); oFolder = null; ThisAddIn.oPlugin.Release(oTableView, 0, false); oTableView = null; ThisAddIn.oPlugin.Release(oViewField, 0, false); oViewField = null; ThisAddIn.oPlugin.Release(oViewFields, 0, false); oViewFields = null; ThisAddIn.oPlugin.Release(oColumnFormat, 0, false); oColumnFormat = null;
                }
            }
            return bPressed;
        }
        /// <summary>
        /// Forwards the new pressed state to DoShowMailFlag only when clicked in an Explorer
        /// context.
        /// </summary>
        public void ribtnShowMailFlagColumn_Click(Microsoft.Office.Core.IRibbonControl control, Boolean bPressed)
        {
            if ((control != null) && (control.Context is Microsoft.Office.Interop.Outlook.Explorer))
            {
                ThisAddIn.oPlugin.DoShowMailFlag(bPressed);
            }
        }
        public string ribtnShowMailFlagColumn_GetLabel(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strShowMailFlagColumn"); }
        public string ribtnShowMailFlagColumn_GetSupertip(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.rs.GetString("strShowMailFlagColumnHint"); }


        private void oTask_AttachmentRead(Microsoft.Office.Interop.Outlook.Attachment Attachment)
        {
        }
        /// <summary>
        /// The enabled state is the value of oPlugin.Ladeni, passed through unchanged.
        /// </summary>
        public bool ribtnTest_GetEnabled(Microsoft.Office.Core.IRibbonControl control) { return ThisAddIn.oPlugin.Ladeni; }

        #endregion

        #region Helpers

        /// <summary>
        /// Compares each manifest resource name with resourceName using an ordinal,
        /// case-insensitive match, so "qioutlookaddin.emailribbon.xml" would also find
        /// "QIOutlookAddIn.EmailRibbon.xml". The first match is read to the end as text.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            // Reached only when no embedded resource name matches, so GetCustomUI passes the null
            // on to Outlook.
            return null;
        }

        #endregion
    }
}
