using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using QIKeys;

namespace QIOutlookAddIn
{
    public partial class QIPlugin
    {
        /// <summary>
        /// User properties that mark an item for sync and keep its QI ID.
        /// </summary>
        public const string QISyncProp = "QISynchronize";
        public const string QIIDProp = "QIID";

        // actions (appointments and tasks) and the subjects bound to the user
        const string AkceDSID = "8118112,10";
        const string AkceNazevID = "8118124,10";
        const string AkceStavID = "8118130,10";
        const string AkcePlanZacID = "8118127,10";
        const string AkcePlanKonecID = "8118126,10";
        const string AkceSkutKonecID = "8118128,10";
        const string SubjectBindingDSID = "7769646,10";

        // action states (value list of 8118130,10)
        const string AkceStavNezahajeno = "0";
        const string AkceStavZahajeno = "1";
        const string AkceStavUkonceno = "2";

        private System.Windows.Forms.Timer SyncTimer;

        #region Timer

        /// <summary>
        /// (Re)starts the timed sync from the settings: every SyncTimerInterval minutes
        /// (SyncTimerUnit 0) or hours (1) while SyncTimerOn.
        /// </summary>
        public void StartSyncTimer()
        {
            if (SyncTimer != null)
            {
                SyncTimer.Stop();
                SyncTimer.Dispose();
                SyncTimer = null;
            }
            if (!SyncTimerOn || SyncTimerInterval <= 0)
                return;
            // Timer.Interval is an int of milliseconds, so long intervals are cut to its maximum.
            long lInterval = SyncTimerInterval * (SyncTimerUnit == 1 ? 3600000L : 60000L);
            SyncTimer = new System.Windows.Forms.Timer();
            SyncTimer.Interval = (int)Math.Min(lInterval, int.MaxValue);
            SyncTimer.Tick += SyncTimer_Tick;
            SyncTimer.Start();
        }

        private void SyncTimer_Tick(object sender, EventArgs e)
        {
            if (!QISyncRuns)
                DoQISynchronization(true, SyncTimerSelectedSync);
        }

        #endregion

        #region Synchronization

        /// <summary>
        /// Runs the sync parts of sSyncMask (1 calendar, 2 contacts, 4 tasks; "" means the parts
        /// chosen for the timer). sQIIDs ("ic,u;ic,u") limits the contacts to those subjects,
        /// otherwise every subject bound to the user is brought. sParam3 to sParam5 are kept for
        /// the callers and change nothing. A timer run (bTimer) reports only errors.
        /// </summary>
        public void DoQISynchronization(bool bTimer, string sSyncMask = "", string sParam3 = "", string sParam4 = "", string sParam5 = "", string sQIIDs = "")
        {
            if (QISyncRuns)
                return;
            if (string.IsNullOrEmpty(sSyncMask))
                sSyncMask = SyncTimerSelectedSync;
            int iMask = string.IsNullOrEmpty(sSyncMask) ? 1 : int.Parse(sSyncMask);

            MAPIFolder oCalendar = null, oContacts = null, oTasks = null;
            if (((iMask & 1) != 0 && (oCalendar = FindFolder(konfSyncCalendarFolderID)) == null) ||
                ((iMask & 2) != 0 && (oContacts = FindFolder(konfSyncContactFolderID)) == null) ||
                ((iMask & 4) != 0 && (oTasks = FindFolder(konfSyncTaskFolderID)) == null))
            {
                MessageBox.Show(rs.GetString("strSettingsEmpty2"), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ConnectQI())
                return;

            List<string> Errors = new List<string>();
            InfoBox oInfo = null;
            bool bCancelled = false;
            SetSyncRuns(true);
            try
            {
                oInfo = new InfoBox(rs.GetString("strSynchronizing"));
                oInfo.ShowCancelButton = true;
                if (oCalendar != null)
                {
                    SyncCalendarFolderID = oCalendar.EntryID;
                    SyncFolderItems(oCalendar, oInfo, Errors);
                }
                if (oContacts != null && !oInfo.Cancelled)
                {
                    SyncContactFolderID = oContacts.EntryID;
                    SyncContacts(oContacts, sQIIDs, oInfo, Errors);
                }
                if (oTasks != null && !oInfo.Cancelled)
                {
                    SyncTaskFolderID = oTasks.EntryID;
                    SyncFolderItems(oTasks, oInfo, Errors);
                }
                bCancelled = oInfo.Cancelled;
            }
            catch (System.Exception ex)
            {
                Errors.Add(ex.Message);
            }
            finally
            {
                if (oInfo != null)
                    oInfo.Dispose();
                DisconnectQI(false, false, false);
                SetSyncRuns(false);
                Release(oCalendar); Release(oContacts); Release(oTasks);
            }

            ReportSyncResult("DoQISynchronization", Errors, !bTimer && !bCancelled);
        }

        /// <summary>
        /// strSyncError with the collected errors (also logged), else strSyncSuccess when asked.
        /// </summary>
        private void ReportSyncResult(string sWhere, List<string> Errors, bool bShowSuccess)
        {
            if (Errors.Count > 0)
            {
                string sErrors = string.Join(Environment.NewLine, Errors);
                AddStringToLog(sWhere + ": " + sErrors, false);
                MessageBox.Show(string.Format(rs.GetString("strSyncError"), sErrors), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (bShowSuccess)
                MessageBox.Show(rs.GetString("strSyncSuccess"), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends every included appointment or task of the folder to QI.
        /// </summary>
        private void SyncFolderItems(MAPIFolder oFolder, InfoBox oInfo, List<string> Errors)
        {
            Items oItems = oFolder.Items;
            int i = 0, iCount = oItems.Count;
            oInfo.Message = rs.GetString("strSynchronizing") + " " + oFolder.Name;
            try
            {
                foreach (object oItem in oItems)
                {
                    oInfo.Progress = 100 * i++ / iCount;
                    System.Windows.Forms.Application.DoEvents();
                    if (oInfo.Cancelled)
                        break;
                    if (IsSyncItem(oItem) && IsIncluded(oItem))
                        SendItemToQI(oItem, Errors);
                    Release(oItem);
                }
            }
            finally
            {
                Release(oItems);
            }
        }

        /// <summary>
        /// Brings the QI contacts of the subjects sQIIDs ("ic,u;ic,u"), or of every subject bound to
        /// the user when empty, into the folder. A contact already brought (QIID) is updated; a new
        /// one that may stand there unlinked already is left to the user (DuplicityForm).
        /// </summary>
        private void SyncContacts(MAPIFolder oFolder, string sQIIDs, InfoBox oInfo, List<string> Errors)
        {
            List<string> IDs = new List<string>();
            if (!string.IsNullOrEmpty(sQIIDs))
            {
                foreach (string sID in sQIIDs.Split(';'))
                    if (sID.Trim() != "" && !IDs.Contains(sID.Trim()))
                        IDs.Add(sID.Trim());
            }
            else
            {
                using (QIDataSet DS = new QIDataSet(this, SubjectBindingDSID, "dsaViewNonVisible"))
                {
                    DS.Open("");
                    for (; !DS.EOF(); DS.Next())
                    {
                        string sID = DS.GetValue("ic_b") + "," + DS.GetValue("u_b");
                        if (!IDs.Contains(sID))
                            IDs.Add(sID);
                    }
                }
            }

            oInfo.Message = rs.GetString("strSynchronizing") + " " + oFolder.Name;
            for (int i = 0; i < IDs.Count; i++)
            {
                oInfo.Progress = 100 * i / IDs.Count;
                System.Windows.Forms.Application.DoEvents();
                if (oInfo.Cancelled)
                    break;
                ContactItem oQIContact = null, oContact = null;
                try
                {
                    oQIContact = DuplicityForm.ReadQIContact(this, IDs[i]);
                    if (oQIContact == null)
                    {
                        Errors.Add(IDs[i] + ": " + rs.GetString("strNoRecordFound"));
                        continue;
                    }
                    oContact = FindContact(oFolder, IDs[i]);
                    if (oContact == null)
                    {
                        List<string> PossibleEntryIDs = FindPossibleDuplicates(oFolder, oQIContact);
                        if (PossibleEntryIDs.Count > 0)
                        {
                            using (DuplicityForm oForm = new DuplicityForm())
                            {
                                oForm.Duplicity = new DuplicityEntry { QIID = IDs[i], PossibleEntryIDs = PossibleEntryIDs };
                                if (oForm.ShowDialog(oInfo) != DialogResult.OK || oForm.Duplicity.Result == DuplicityResolveType.Cancel)
                                    continue;
                                if (oForm.Duplicity.Result == DuplicityResolveType.PairWithExisting)
                                    oContact = oForm.Duplicity.Contact;
                            }
                        }
                        if (oContact == null)
                            oContact = oFolder.Items.Add(OlItemType.olContactItem);
                    }
                    CopyContact(oQIContact, oContact);
                    SetItemProp(oContact, QIIDProp, OlUserPropertyType.olText, IDs[i]);
                    oContact.Save();
                }
                catch (System.Exception ex)
                {
                    Errors.Add(IDs[i] + ": " + ex.Message);
                }
                finally
                {
                    Release(oQIContact); Release(oContact);
                }
            }
        }

        /// <summary>
        /// The contact of the folder that was brought from the QI subject sQIID, or null.
        /// </summary>
        private ContactItem FindContact(MAPIFolder oFolder, string sQIID)
        {
            foreach (object oItem in oFolder.Items)
            {
                if (oItem is ContactItem && GetQIID(oItem) == sQIID)
                    return (ContactItem)oItem;
                Release(oItem);
            }
            return null;
        }

        /// <summary>
        /// EntryIDs of the folder's contacts not linked to QI whose full name or an e-mail address
        /// is that of the QI contact.
        /// </summary>
        private List<string> FindPossibleDuplicates(MAPIFolder oFolder, ContactItem oQIContact)
        {
            List<string> EntryIDs = new List<string>();
            string[] QIEmails = { oQIContact.Email1Address, oQIContact.Email2Address, oQIContact.Email3Address };
            foreach (object oItem in oFolder.Items)
            {
                ContactItem oContact = oItem as ContactItem;
                if (oContact != null && GetQIID(oContact) == "")
                {
                    bool bMatch = SameText(oContact.FullName, oQIContact.FullName);
                    foreach (string sEmail in QIEmails)
                        bMatch = bMatch || SameText(sEmail, oContact.Email1Address) || SameText(sEmail, oContact.Email2Address) || SameText(sEmail, oContact.Email3Address);
                    if (bMatch)
                        EntryIDs.Add(oContact.EntryID);
                }
                Release(oItem);
            }
            return EntryIDs;
        }

        private static bool SameText(string s1, string s2)
        {
            return !string.IsNullOrEmpty(s1) && string.Equals(s1, s2, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Copies the values DuplicityForm reads from QI.
        /// </summary>
        private static void CopyContact(ContactItem oFrom, ContactItem oTo)
        {
            oTo.FirstName = oFrom.FirstName;
            oTo.LastName = oFrom.LastName;
            oTo.MiddleName = oFrom.MiddleName;
            oTo.Title = oFrom.Title;
            oTo.Suffix = oFrom.Suffix;
            oTo.CompanyName = oFrom.CompanyName;
            oTo.JobTitle = oFrom.JobTitle;
            oTo.Email1Address = oFrom.Email1Address;
            oTo.Email2Address = oFrom.Email2Address;
            oTo.Email3Address = oFrom.Email3Address;
            oTo.OtherTelephoneNumber = oFrom.OtherTelephoneNumber;
            oTo.PagerNumber = oFrom.PagerNumber;
            oTo.OtherFaxNumber = oFrom.OtherFaxNumber;
            oTo.HomeFaxNumber = oFrom.HomeFaxNumber;
            oTo.BusinessFaxNumber = oFrom.BusinessFaxNumber;
            oTo.HomeTelephoneNumber = oFrom.HomeTelephoneNumber;
            oTo.Home2TelephoneNumber = oFrom.Home2TelephoneNumber;
            oTo.BusinessTelephoneNumber = oFrom.BusinessTelephoneNumber;
            oTo.Business2TelephoneNumber = oFrom.Business2TelephoneNumber;
            oTo.MobileTelephoneNumber = oFrom.MobileTelephoneNumber;
            oTo.CompanyMainTelephoneNumber = oFrom.CompanyMainTelephoneNumber;
            oTo.HomeAddressStreet = oFrom.HomeAddressStreet;
            oTo.HomeAddressCity = oFrom.HomeAddressCity;
            oTo.HomeAddressState = oFrom.HomeAddressState;
            oTo.HomeAddressPostalCode = oFrom.HomeAddressPostalCode;
            oTo.HomeAddressCountry = oFrom.HomeAddressCountry;
        }

        /// <summary>
        /// Sends one appointment or task; a failure is added to Errors as "subject: reason".
        /// </summary>
        private void SendItemToQI(object oItem, List<string> Errors)
        {
            try
            {
                SendItemToQI(oItem);
            }
            catch (System.Exception ex)
            {
                Errors.Add(((dynamic)oItem).Subject + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the appointment or task to QI as an action (name, planned start and end, state; a
        /// completed task is a finished action with its actual end). A new action's key is kept in
        /// QIID; an item with a QIID updates its action.
        /// </summary>
        private void SendItemToQI(object oItem)
        {
            string sQIID = GetQIID(oItem);
            using (QIDataSet DS = new QIDataSet(this, AkceDSID, "dsaFullNonVisible"))
            {
                if (sQIID == "")
                {
                    DS.OpenEmpty();
                    DS.Insert();
                }
                else
                {
                    DS.Open(string.Format("(\"ic\" = {0} and \"u\" = {1})", QIStrings.LByID(sQIID), QIStrings.RByID(sQIID)));
                    if (DS.EOF())
                        throw new System.Exception(rs.GetString("strNoRecordFound"));
                    DS.Edit();
                }
                if (oItem is AppointmentItem oAppointment)
                {
                    DS.SetValue(AkceNazevID, oAppointment.Subject);
                    DS.SetValue(AkcePlanZacID, QIDate(oAppointment.Start));
                    DS.SetValue(AkcePlanKonecID, QIDate(oAppointment.End));
                    DS.SetValue(AkceStavID, oAppointment.Start <= DateTime.Now ? AkceStavZahajeno : AkceStavNezahajeno);
                }
                else
                {
                    TaskItem oTask = (TaskItem)oItem;
                    DS.SetValue(AkceNazevID, oTask.Subject);
                    DS.SetValue(AkcePlanZacID, QIDate(oTask.StartDate));
                    DS.SetValue(AkcePlanKonecID, QIDate(oTask.DueDate));
                    if (oTask.Status == OlTaskStatus.olTaskComplete)
                    {
                        DS.SetValue(AkceStavID, AkceStavUkonceno);
                        DS.SetValue(AkceSkutKonecID, QIDate(oTask.DateCompleted));
                    }
                    else
                        DS.SetValue(AkceStavID, oTask.Status == OlTaskStatus.olTaskNotStarted ? AkceStavNezahajeno : AkceStavZahajeno);
                }
                DS.Post();
                if (sQIID == "")
                {
                    SetItemProp(oItem, QIIDProp, OlUserPropertyType.olText, DS.GetValue("ic") + "," + DS.GetValue("u"));
                    ((dynamic)oItem).Save();
                }
            }
        }

        /// <summary>
        /// QI date text; Outlook's "none" (4501-01-01) and an unset date are empty.
        /// </summary>
        private static string QIDate(DateTime dt)
        {
            return dt == DateTime.MinValue || dt.Year >= 4501 ? "" : dt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private void SetSyncRuns(bool bRuns)
        {
            QISyncRuns = bRuns;
            if (oXMLRibbon != null && oXMLRibbon.ribbon != null)
                oXMLRibbon.ribbon.Invalidate();
        }

        #endregion

        #region Send selected item

        /// <summary>
        /// Sends the appointments and tasks selected in the explorer or open in the inspector to
        /// QI at once; an item not included is included first if the user agrees. bStop is set
        /// when the sending failed.
        /// </summary>
        public void SyncSelItem(ref bool bStop, object oWindow)
        {
            List<object> items = GetItems(oWindow is Explorer ? ((Explorer)oWindow).Selection : null, oWindow as Inspector);
            if (items.Count == 0)
                return;
            List<object> SyncItems = items.FindAll(IsSyncItem);
            if (SyncItems.Count < items.Count)
                MessageBox.Show(rs.GetString(items.Count == 1 ? "strUnsupportedDocType" : "strUnsupportedDocTypes"), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            List<object> SendItems = new List<object>();
            foreach (object oItem in SyncItems)
            {
                if (!IsIncluded(oItem))
                {
                    if (MessageBox.Show(string.Format(rs.GetString("strItemNotSync_TurnOn"), ((dynamic)oItem).Subject), PluginTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        continue;
                    SetItemProp(oItem, QISyncProp, OlUserPropertyType.olYesNo, true);
                    ((dynamic)oItem).Save();
                    if (oXMLRibbon != null && oXMLRibbon.ribbon != null)
                        oXMLRibbon.ribbon.Invalidate();
                }
                SendItems.Add(oItem);
            }
            if (SendItems.Count == 0)
                return;
            if (!ConnectQI())
            {
                bStop = true;
                return;
            }
            List<string> Errors = new List<string>();
            try
            {
                foreach (object oItem in SendItems)
                    SendItemToQI(oItem, Errors);
            }
            finally
            {
                DisconnectQI(false, false, false);
            }
            if (Errors.Count > 0)
                bStop = true;
            ReportSyncResult("SyncSelItem", Errors, true);
        }

        #endregion

        #region Folder preparation

        /// <summary>
        /// Defines the QI properties (include to sync, QI ID) on the chosen sync folder.
        /// </summary>
        public void CreateCalendarProps(string sFolderID) { CreateSyncProps(sFolderID); }
        public void CreateContactsProps(string sFolderID) { CreateSyncProps(sFolderID); }
        public void CreateTasksProps(string sFolderID) { CreateSyncProps(sFolderID); }

        /// <summary>
        /// Removes the QI properties from every item of the sync folder, so the items are neither
        /// included nor linked to QI any more.
        /// </summary>
        public void InitCalendar(string sFolderID) { InitSyncFolder(sFolderID); }
        public void InitContacts(string sFolderID) { InitSyncFolder(sFolderID); }
        public void InitTasks(string sFolderID) { InitSyncFolder(sFolderID); }

        private void CreateSyncProps(string sFolderID)
        {
            MAPIFolder oFolder = GetSyncFolder(sFolderID);
            if (oFolder == null)
                return;
            UserDefinedProperties oProps = oFolder.UserDefinedProperties;
            if (oProps.Find(QISyncProp) == null)
                oProps.Add(QISyncProp, OlUserPropertyType.olYesNo);
            if (oProps.Find(QIIDProp) == null)
                oProps.Add(QIIDProp, OlUserPropertyType.olText);
            Release(oProps);
            Release(oFolder);
        }

        private void InitSyncFolder(string sFolderID)
        {
            MAPIFolder oFolder = GetSyncFolder(sFolderID);
            if (oFolder == null)
                return;
            foreach (object oItem in oFolder.Items)
            {
                UserProperties oProps = ((dynamic)oItem).UserProperties;
                bool bChanged = false;
                foreach (string sProp in new[] { QISyncProp, QIIDProp })
                {
                    UserProperty oProp = oProps.Find(sProp);
                    if (oProp != null)
                    {
                        oProp.Delete();
                        bChanged = true;
                    }
                }
                if (bChanged)
                    ((dynamic)oItem).Save();
                Release(oProps);
                Release(oItem);
            }
            Release(oFolder);
        }

        /// <summary>
        /// The folder with the entry ID; null, told by strSettingsEmpty2, when none is set or found.
        /// </summary>
        private MAPIFolder GetSyncFolder(string sFolderID)
        {
            MAPIFolder oFolder = FindFolder(sFolderID);
            if (oFolder == null)
                MessageBox.Show(rs.GetString("strSettingsEmpty2"), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return oFolder;
        }

        private MAPIFolder FindFolder(string sFolderID)
        {
            if (string.IsNullOrEmpty(sFolderID))
                return null;
            try
            {
                return oOutlook.GetNamespace("MAPI").GetFolderFromID(sFolderID);
            }
            catch (System.Exception ex)
            {
                AddStringToLog("FindFolder " + sFolderID + ": " + ex.Message, false);
                return null;
            }
        }

        #endregion

        #region Include to sync

        /// <summary>
        /// The items of the explorer selection or of the inspector.
        /// </summary>
        private static List<object> GetItems(Selection oSel, Inspector oInspector)
        {
            List<object> items = new List<object>();
            if (oInspector != null)
                items.Add(oInspector.CurrentItem);
            else if (oSel != null)
                foreach (object o in oSel)
                    items.Add(o);
            return items;
        }

        private static bool IsSyncItem(object o)
        {
            return o is AppointmentItem || o is TaskItem;
        }

        private List<object> GetActiveItems()
        {
            Inspector oInspector = oOutlook.ActiveInspector();
            return GetItems(oInspector == null ? GetExplorerSelection() : null, oInspector);
        }

        /// <summary>
        /// Include to sync applies to appointments and tasks, when no sync runs.
        /// </summary>
        public bool GetEnabledIncludeToSync()
        {
            List<object> items = GetActiveItems();
            return !QISyncRuns && items.Count > 0 && items.TrueForAll(IsSyncItem);
        }

        /// <summary>
        /// Items go to QI (and contacts come from it) while no sync runs; an item of a kind QI
        /// does not take is answered when sent.
        /// </summary>
        public bool GetEnabledSendToQI()
        {
            return !QISyncRuns;
        }

        public void SetSynchronize(ref MsoButtonState oState, bool bGetOnly, Selection oSel, bool bSave)
        {
            bool bUpdateRibbon;
            SetSynchronize(ref oState, out bUpdateRibbon, bGetOnly, oSel, null, false, bSave);
        }

        public void SetSynchronize(ref MsoButtonState oState, bool bGetOnly, Inspector oInspector, bool bSave)
        {
            bool bUpdateRibbon;
            SetSynchronize(ref oState, out bUpdateRibbon, bGetOnly, null, oInspector, false, bSave);
        }

        /// <summary>
        /// bGetOnly reads whether every item is included (msoButtonDown). Otherwise the state handed
        /// in is the current one: Up includes the items, Down takes them out; oState then tells
        /// the new state.
        /// </summary>
        public void SetSynchronize(ref MsoButtonState oState, out bool bUpdateRibbon, bool bGetOnly, Selection oSel, Inspector oInspector, bool bSilent, bool bSave)
        {
            bUpdateRibbon = false;
            List<object> items = GetItems(oSel, oInspector).FindAll(IsSyncItem);
            if (bGetOnly)
            {
                oState = items.Count > 0 && items.TrueForAll(IsIncluded) ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp;
                return;
            }
            bool bInclude = oState == MsoButtonState.msoButtonUp;
            foreach (dynamic oItem in items)
            {
                UserProperties oProps = oItem.UserProperties;
                UserProperty oProp = oProps.Find(QISyncProp) ?? oProps.Add(QISyncProp, OlUserPropertyType.olYesNo);
                oProp.Value = bInclude;
                if (bSave)
                    oItem.Save();
            }
            oState = items.Count > 0 && bInclude ? MsoButtonState.msoButtonDown : MsoButtonState.msoButtonUp;
            bUpdateRibbon = true;
        }

        private static bool IsIncluded(object oItem)
        {
            UserProperty oProp = ((dynamic)oItem).UserProperties.Find(QISyncProp);
            return oProp != null && true.Equals(oProp.Value);
        }

        /// <summary>
        /// The QI key ("ic,u") kept on the item; "" when it was never sent or brought.
        /// </summary>
        private static string GetQIID(object oItem)
        {
            UserProperty oProp = ((dynamic)oItem).UserProperties.Find(QIIDProp);
            return oProp == null || oProp.Value == null ? "" : oProp.Value.ToString();
        }

        private static void SetItemProp(object oItem, string sName, OlUserPropertyType oType, object oValue)
        {
            UserProperties oProps = ((dynamic)oItem).UserProperties;
            (oProps.Find(sName) ?? oProps.Add(sName, oType)).Value = oValue;
        }

        #endregion

        #region QI dataset

        /// <summary>
        /// A QI dataset over either connection: the COM TEDataSet (bComDll) or a handle of the
        /// native EConnect.dll. A failed native call throws with the QI error text.
        /// </summary>
        internal sealed class QIDataSet : IDisposable
        {
            private readonly QIPlugin oPlugin;
            private EConnectProxy.TEDataSet DS;
            private IntPtr HDS;

            public QIDataSet(QIPlugin oPlugin, string sDSID, string sAccessType)
            {
                this.oPlugin = oPlugin;
                if (oPlugin.bComDll)
                    DS = oPlugin.EConnCls.CreateDS(sDSID);
                else
                {
                    HDS = EConnectCls.CreateDS(sDSID);
                    if (HDS == IntPtr.Zero)
                        throw new System.Exception(oPlugin.GetLastErrText());
                }
                SetParam("GETALL", "1");
                SetParam("ACCESSTYPE", sAccessType);
                SetParam("CHECKRIGHTS", "1");
                SetParam("NOMACROS", "0");
            }

            private int Check(int rc)
            {
                if (rc < 0)
                    throw new System.Exception(oPlugin.GetLastErrText());
                return rc;
            }

            public void SetParam(string sName, string sValue)
            {
                if (DS != null) DS.SetParam(sName, sValue);
                else Check(EConnectCls.DSSetParam(HDS, sName, sValue, sValue.Length));
            }

            /// <summary>
            /// Opens with the filter (every row for "").
            /// </summary>
            public void Open(string sFilter)
            {
                SetParam("FILTER", sFilter);
                if (DS != null) DS.Open();
                else Check(EConnectCls.DSOpen(HDS));
            }

            public void OpenEmpty()
            {
                if (DS != null) DS.OpenEmpty();
                else Check(EConnectCls.DSOpenEmpty(HDS));
            }

            public bool EOF() { return DS != null ? DS.EOF() : Check(EConnectCls.DSEOF(HDS)) != 0; }

            public void Next()
            {
                if (DS != null) DS.Next();
                else Check(EConnectCls.DSNext(HDS));
            }

            public void Insert()
            {
                if (DS != null) DS.Insert();
                else Check(EConnectCls.DSInsert(HDS));
            }

            public void Edit()
            {
                if (DS != null) DS.Edit();
                else Check(EConnectCls.DSEdit(HDS));
            }

            public void Post()
            {
                if (DS != null) DS.Post();
                else Check(EConnectCls.DSPost(HDS));
            }

            public void SetValue(string sField, string sValue)
            {
                if (DS != null) DS.SetFieldANSIValue(sField, sValue);
                else Check(EConnectCls.DSSetFieldANSIValue(HDS, sField, sValue, sValue.Length));
            }

            /// <summary>
            /// The field's ANSI value; null when empty.
            /// </summary>
            public string GetValue(string sField)
            {
                if (DS != null)
                    return DS.GetFieldANSIValue(sField);
                StringBuilder sb = new StringBuilder(4000);
                int n = Check(EConnectCls.DSGetFieldANSIValue(HDS, sField, sb, sb.Capacity));
                return n == 0 ? null : sb.ToString(0, n);
            }

            public void Dispose()
            {
                if (DS != null)
                {
                    DS.Close();
                    DS.DestroyDS();
                    DS = null;
                }
                else if (HDS != IntPtr.Zero)
                {
                    EConnectCls.DSClose(HDS);
                    EConnectCls.DSDestroy(HDS);
                    HDS = IntPtr.Zero;
                }
            }
        }

        #endregion
    }

    public partial class DuplicityForm
    {
        /// <summary>
        /// The QI contact of the subject sQIID ("ic,u") as an unsaved Outlook contact, read by
        /// LoadQIContactInfo; null when QI holds no contact for the subject.
        /// </summary>
        internal static ContactItem ReadQIContact(QIPlugin oPlugin, string sQIID)
        {
            using (QIPlugin.QIDataSet DS = new QIPlugin.QIDataSet(oPlugin, ID_KontaktyDS, "dsaViewNonVisible"))
            {
                DS.Open($"(\"ic_b\"={QIStrings.LByID(sQIID)}) and (\"u_b\"={QIStrings.RByID(sQIID)})");
                if (DS.EOF())
                    return null;
            }
            using (DuplicityForm oForm = new DuplicityForm())
            {
                oForm.Duplicity = new DuplicityEntry { QIID = sQIID };
                oForm.LoadQIContactInfo();
                return oForm.QIContact;
            }
        }
    }
}
