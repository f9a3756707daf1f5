using System;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public partial class QIPlugin
    {
        /// <summary>
        /// User properties that mark an item for sync and keep its QI ID.
        /// </summary>
        public const string QISyncProp = "QISynchronize";
        public const string QIIDProp = "QIID";

        private System.Windows.Forms.Timer SyncTimer;

        private void StartSyncTimer() { }

        public void DoQISynchronization(bool bTimer, string sSyncMask = "", string sParam3 = "", string sParam4 = "", string sParam5 = "", string sQIIDs = "") { throw new NotImplementedException(); }
        public void SyncSelItem(ref bool bStop, object oWindow) { throw new NotImplementedException(); }
        public void CreateCalendarProps(string sFolderID) { throw new NotImplementedException(); }
        public void CreateContactsProps(string sFolderID) { throw new NotImplementedException(); }
        public void CreateTasksProps(string sFolderID) { throw new NotImplementedException(); }
        public void InitCalendar(string sFolderID) { throw new NotImplementedException(); }
        public void InitContacts(string sFolderID) { throw new NotImplementedException(); }
        public void InitTasks(string sFolderID) { throw new NotImplementedException(); }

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
        /// Sending to QI needs a selected mail, appointment or task, and no sync running.
        /// </summary>
        public bool GetEnabledSendToQI()
        {
            List<object> items = GetActiveItems();
            return !QISyncRuns && items.Count > 0 && (items[0] is MailItem || IsSyncItem(items[0]));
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
    }
}
