/*
 * Handles the mail side of QI. One or more selected mails go to the SendEmailToQI dialog, and
 * SelectEmail adds QI addresses to the mail open in the active inspector. A yes/no user property
 * on each mail records whether QI holds it. SyncEmailFlags sets that property by asking QI about
 * each mail of a folder, and DoShowMailFlag shows or hides a "QI" column in the folder's table
 * view that reads it. SyncEmailFlags goes on only when ConnectQI succeeds, and from then on its
 * finally block closes the progress box and calls DisconnectQI.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public partial class QIPlugin
    {
        /// <summary>
        /// Only a property whose value is true counts as stored in QI; an absent or false property
        /// both read as not stored.
        /// </summary>
        public const string EmailIsInQIProp = "EmailIsInQI";

        public void DoSendEmailToQI(MailItem oMailItem)
        {
            using (SendEmailToQI oForm = new SendEmailToQI())
            {
                oForm.oMailItem = oMailItem;
                oForm.ShowDialog();
            }
        }

        /// <summary>
        /// The selection may hold items that are not mails (null here); they are left out.
        /// </summary>
        public void DoSendEmailToQI(MailItem[] oMailItems)
        {
            // Non-mail items are dropped before the count check, so a selection with no mails
            // opens no dialog.
            MailItem[] oMails = Array.FindAll(oMailItems, m => m != null);
            if (oMails.Length == 0)
                return;
            using (SendEmailToQI oForm = new SendEmailToQI())
            {
                oForm.oMailItems = oMails;
                oForm.ShowDialog();
            }
        }

        /// <summary>
        /// Adds the QI addresses the user picks to the recipients of the mail being written.
        /// </summary>
        public void ShowSelectEmail()
        {
            Inspector oInspector = oOutlook.ActiveInspector();
            MailItem oMail = oInspector == null ? null : oInspector.CurrentItem as MailItem;
            if (oMail == null)
                return;
            using (SelectEmail oForm = new SelectEmail())
            {
                // The label holds addresses joined by ';'. Blank parts, such as one after a
                // trailing ';', are skipped, and each address is resolved as soon as it is added.
                if (oForm.ShowDialog() == DialogResult.OK)
                    foreach (string sAddress in oForm.labelEmails.Text.Split(';'))
                        if (sAddress.Trim() != "")
                            oMail.Recipients.Add(sAddress.Trim()).Resolve();
            }
        }

        /// <summary>
        /// Asks QI for each mail of the folder whether it is stored there (macro 8119491,10 with
        /// Akce=0) and sets or clears EmailIsInQI to match.
        /// </summary>
        public void SyncEmailFlags(MAPIFolder oFolder)
        {
            if (!ConnectQI())
                return;
            InfoBox oInfo = new InfoBox(rs.GetString("strSyncMailFlags"));
            oInfo.ShowCancelButton = true;
            try
            {
                Items oItems = oFolder.Items;
                // The count is read once before the loop. With 20 items and 5 done, progress is
                // 100*5/20 = 25. An empty folder never enters the loop, so nothing is divided by
                // zero.
                int i = 0, iCount = oItems.Count;
                foreach (object oItem in oItems)
                {
                    oInfo.Progress = 100 * i++ / iCount;
                    // DoEvents lets the InfoBox repaint and take a click on its cancel button,
                    // which is checked before QI is asked about the mail.
                    System.Windows.Forms.Application.DoEvents();
                    MailItem oMail = oItem as MailItem;
                    if (oInfo.Cancelled)
                        break;
                    if (oMail == null)
                        continue;
                    NameValueCollection Parameters = new NameValueCollection();
                    Parameters["Akce"] = "0";
                    Parameters["IdentZpravy"] = (string)oMail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001E");
                    Parameters["EmailEntryID"] = oMail.EntryID;
                    string sResult;
                    // A negative return stops the whole pass and leaves the remaining mails
                    // unchanged. Otherwise a result of "1" means QI holds the mail.
                    if (ThisAddIn.QICallMacroClient("8119491,10", QIStrings.NameValueCollectionToString(Parameters, '\0'), out sResult) < 0)
                        break;
                    UserProperty oProp = oMail.UserProperties.Find(EmailIsInQIProp);
                    bool bInQI = sResult == "1";
                    // Only a mismatch is written and saved. When QI says no, a mismatch means a
                    // stored true, so oProp is not null when Delete runs. A stored false with QI
                    // saying no is left alone.
                    if (bInQI != (oProp != null && true.Equals(oProp.Value)))
                    {
                        if (bInQI)
                            oMail.UserProperties.Add(EmailIsInQIProp, OlUserPropertyType.olYesNo).Value = true;
                        else
                            oProp.Delete();
                        oMail.Save();
                    }
                }
            }
            finally
            {
                oInfo.Dispose();
                DisconnectQI(false, false, false);
            }
        }

        /// <summary>
        /// Shows or hides the EmailIsInQI column ("QI") in the table view of the current mail
        /// folder.
        /// </summary>
        public void DoShowMailFlag(bool bShow)
        {
            MAPIFolder oFolder = oActiveExplorer == null ? null : oActiveExplorer.CurrentFolder;
            TableView oTableView = oFolder == null || oFolder.DefaultMessageClass != "IPM.Note" ? null : oFolder.CurrentView as TableView;
            if (oTableView == null)
                return;
            ViewFields oViewFields = oTableView.ViewFields;
            // The loop runs downwards because ViewFields is 1-based and removing an entry shifts
            // the later ones.
            for (int i = oViewFields.Count; i >= 1; i--)
                if (oViewFields[i].ViewXMLSchemaName.EndsWith("/" + EmailIsInQIProp) || oViewFields[i].ColumnFormat.Label == "QI")
                {
                    // If the column already exists and should be shown, the method returns before
                    // saving, so the view stays as it is.
                    if (bShow)
                        return;
                    oViewFields.Remove(i);
                }
            if (bShow)
            {
                // The folder defines the property before the view field names it.
                oFolder.UserDefinedProperties.Add(EmailIsInQIProp, OlUserPropertyType.olYesNo);
                oViewFields.Add(EmailIsInQIProp).ColumnFormat.Label = "QI";
            }
            oTableView.Save();
            oTableView.Apply();
            // The ribbon control is invalidated so that its pressed state is read again.
            if (oXMLRibbon != null && oXMLRibbon.ribbon != null)
                oXMLRibbon.ribbon.InvalidateControl("ribtnShowMailFlagColumn");
        }
    }
}
