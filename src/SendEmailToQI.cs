/*
 * Files one or more Outlook mail items into QI and can link each one to a person, organisation,
 * action and document chosen by the user. When the form is shown, it opens a subject dataset
 * (OpenDR), works out whether each mail was sent or received (InitEmail, CheckMailItem) and fills
 * the address combo. Picking an address prefills the person and organisation (InitValues,
 * FindSubjectByEmail). Each link box holds visible text plus a separate ID; any edit clears that
 * ID, and only the picker dialogs set it. Saving packs the message into a delimited string for a
 * server macro, can then attach the address to the chosen subject, and marks the Outlook item.
 * Closing destroys the dataset, disconnects and stores the form size.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Collections.Specialized;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.Office.Interop.Outlook;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using EConnectProxy;
using System.Linq;
using Exception = System.Exception;

namespace QIOutlookAddIn
{
    public partial class SendEmailToQI : Form
    {
        /// <summary>
        /// Native dataset handle, used when the plugin's bComDll flag is off. IntPtr.Zero means it
        /// has not been created yet, and CloseDR sets it back to zero after destroying it.
        /// </summary>
        private IntPtr HDS;
        /// <summary>
        /// COM-side dataset, used when bComDll is on. OpenDR creates it lazily and CloseDR sets it
        /// to null, so an open form holds at most one instance.
        /// </summary>
        private TEDataSet DS;

        /// <summary>
        /// Receives the output of the filing macro in SendThisEmailToQI and is reset to empty
        /// before each call.
        /// </summary>
        private string MailID = "";
        /// <summary>
        /// Resolved IDs for the four link boxes; FindSubjectByEmail forms them as two parts joined
        /// by a comma. An empty string means the matching text box holds no resolved entry, and
        /// each TextChanged handler clears its ID as soon as the text changes.
        /// </summary>
        private string PersonID = "";
        private string OrgID = "";
        private string ActionID = "";
        private string DocumentID = "";
        /// <summary>
        /// Output of the second macro in SendThisEmailToQI; a null or "jeClen" value there leads to
        /// a Yes/No prompt before the address is linked.
        /// </summary>
        private string Result = "";
        /// <summary>
        /// True until the first Shown pass has sized the form. Later calls of SendEmailToQI_Shown,
        /// made by the type combo, then skip the one-time layout.
        /// </summary>
        bool FirstShowed = true;

        /// <summary>
        /// Identifiers passed to the data layer. SpojeniDSID names the dataset and SpojeniEmailID
        /// is used in the filter. The IC/UID constant pairs are read and joined with a comma to
        /// form subject IDs, and the remaining constants name the fields read for names and subject
        /// type.
        /// </summary>
        const string
            SpojeniDSID = "26567375,10",
            SpojeniEmailID = "26567379,10",
            SpojeniOsobaICID = "ic_a",
            SpojeniOsobaUID = "u_a",
            SpojeniOsobaJmenoID = "26567393,10",
            SpojeniOrgICID = "26567390,10.ic",
            SpojeniOrgUID = "26567390,10.u",
            SpojeniOrgNazevID = "26567425,10",
            SpojeniPobockaICID = "26567403,10.ic",
            SpojeniPobockaUID = "26567403,10.u",
            SpojeniPobockaNazevID = "26567426,10",
            SpojeniTypSubjID = "8129803,10";

        /// <summary>
        /// Single mail to file. When set, it takes precedence over oMailItems in InitEmail, and the
        /// source and attachment-picker buttons read it directly.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.MailItem oMailItem;
        /// <summary>
        /// Several mails to file in one go. They are used only when oMailItem is null, and in that
        /// case InitEmail sets MultipleEmailMode.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.MailItem[] oMailItems;

        /// <summary>
        /// Raw text of the property that GetMessageID refreshes; the method searches it for a
        /// message-id line when the direct ID property is empty.
        /// </summary>
        string sourceText;
        /// <summary>
        /// Set by FindSubjectByEmail when the address matches more than one record. The pickers
        /// receive these flags so they start filtered by e-mail.
        /// </summary>
        bool bMorePeople, bMoreOrgs;
        /// <summary>
        /// Out value of ConnectQI, written on every OpenDR call.
        /// </summary>
        bool WasConnected;
        /// <summary>
        /// Time of day, in seconds, at which each link box last got focus; the MouseDown handlers
        /// compare against it.
        /// </summary>
        double EnterPersonTime, EnterOrgTime, EnterActionTime, EnterDocumentTime;
        /// <summary>
        /// Set by InitEmail when oMailItems is used. It hides the source button, disables the
        /// per-mail attachment choice and makes every regular attachment of every mail eligible for
        /// upload.
        /// </summary>
        bool MultipleEmailMode;

        /// <summary>
        /// Semicolon-separated list of 1-based attachment indexes picked for upload, taken from
        /// SelectAttachments.GetAttachmentsListStr. SendThisEmailToQI wraps both sides in
        /// semicolons before testing, so index 1 does not match 11. Empty means the mail has no
        /// regular attachments to offer.
        /// </summary>
        private string _selectedAttachments;
        /// <summary>
        /// True while the type combo reruns the Shown logic; it stops InitEmail from overwriting
        /// the type the user has just chosen.
        /// </summary>
        bool EmailTypeChanging;
        /// <summary>
        /// Received or Sent as InitEmail finds it; Unknown until then.
        /// </summary>
        ThisAddIn.EmailType oEmailType;

        /// <summary>
        /// Location is bound to a saved setting inside InitializeComponent. If that point lies
        /// beyond the virtual screen size, is negative or is empty, the form is centred on its
        /// parent instead. Example: a saved X of 2500 on a 1920-pixel-wide virtual screen falls
        /// back to centring.
        /// </summary>
        public SendEmailToQI()
        {
            // Must run first, because it applies the saved Location that the check below reads.
            this.InitializeComponent();
            if (this.Location.X > SystemInformation.VirtualScreen.Width || this.Location.Y > SystemInformation.VirtualScreen.Height ||
                this.Location.X < 0 || this.Location.Y < 0 || this.Location == Point.Empty)
                this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Connects to QI and prepares the subject dataset used by FindSubjectByEmail, through
        /// either backend. The dataset is created and given its parameters only when none exists,
        /// so a second call, as after an email type change, reuses it with its first TIMEWHERE. On
        /// failure the form closes itself and false is returned, which lets Shown skip InitEmail.
        /// </summary>
        private bool OpenDR()
        {
            bool bOpened = false;
            if (ThisAddIn.oPlugin.ConnectQI(false, out WasConnected))
            {
                // Invariant culture and an explicit year-month-day pattern with milliseconds keep
                // the TIMEWHERE value independent of the user's regional settings.
                string momentalni_cas = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                if (ThisAddIn.oPlugin.bComDll)
                {
                    if (DS == null)
                    {
                        DS = ThisAddIn.oPlugin.EConnCls.CreateDS(SpojeniDSID);
                        DS.SetParam("GETALL", "1");
                        string dsaAccessType = "dsaReadNonVisible";
                        DS.SetParam("ACCESSTYPE", dsaAccessType);
                        DS.SetParam("TIMEWHERE", momentalni_cas);
                        DS.SetParam("CHECKRIGHTS", "1");
                    }
                    // On the COM path, success only means a dataset object exists;
                    // FindSubjectByEmail opens it later with a filter.
                    bOpened = DS != null;
                }
                else
                {
                    // Every CheckQIError call takes this value by ref; its result is not read in
                    // this branch.
                    int iErrCode = 1;
                    if (HDS == IntPtr.Zero)
                    {
                        HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(SpojeniDSID), ref iErrCode);
                        // The native DSSetParam calls pass the value's length explicitly, e.g. 1
                        // for "1" and the string length for the access type and timestamp.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", 1), ref iErrCode);
                        string dsaAccessType = "dsaReadNonVisible";
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", dsaAccessType, dsaAccessType.Length), ref iErrCode);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "TIMEWHERE", momentalni_cas, momentalni_cas.Length), ref iErrCode);
                    }
                    // A handle counts as opened only when it is positive; zero or a negative value
                    // is treated as failure.
                    bOpened = HDS.ToInt64() > 0;
                }
            }
            // Closing here raises FormClosed, which runs CloseDR and disconnects.
            if (!bOpened)
                this.Close();
            return bOpened;
        }

        /// <summary>
        /// Counterpart of OpenDR, called from FormClosed. It closes and destroys whichever dataset
        /// the active backend holds, clears the reference so a later OpenDR would create a fresh
        /// one, and disconnects even when no dataset existed.
        /// </summary>
        private void CloseDR()
        {
            if (ThisAddIn.oPlugin.bComDll)
            {
                if (DS != null)
                {
                    DS.Close();
                    DS.DestroyDS();
                    DS = null;
                }
            }
            else
            {
                int iErrCode = 1;
                if (HDS.ToInt64() > 0)
                {
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iErrCode);
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref iErrCode);
                    HDS = IntPtr.Zero;
                }
            }
            ThisAddIn.oPlugin.DisconnectQI();
        }

        /// <summary>
        /// Looks up the subject whose contact e-mail equals Email. Only a single matching row fills
        /// the outputs. Zero rows return false with empty outputs; two or more rows also return
        /// false but set bMorePeople and bMoreOrgs. Subject type "1" or "3" yields a person plus
        /// its organisation when one is set, type "2" yields an organisation taken from the person
        /// columns, and any other type returns false.
        /// </summary>
        private bool FindSubjectByEmail(string Email, out string PersonID, out string PersonName, out string OrgID, out string OrgName)
        {
            int Value = 1;
            int ValueLen1 = 1;
            int ValueLen2 = 1;
            int HValueLen1 = 1;
            int HValueLen2 = 1;
            int HValueLen3 = 1;
            int HValueLen4 = 1;
            int HValueLen5 = 1;
            // Fixed buffers for the native backend: 20 characters for ID parts and the type, 200
            // for the two names. DSGetFieldValue receives each buffer's capacity.
            System.Text.StringBuilder sb1 = new System.Text.StringBuilder(20);
            System.Text.StringBuilder sb2 = new System.Text.StringBuilder(20);
            System.Text.StringBuilder sb3 = new System.Text.StringBuilder(200);
            System.Text.StringBuilder sb4 = new System.Text.StringBuilder(20);
            System.Text.StringBuilder sb5 = new System.Text.StringBuilder(20);
            System.Text.StringBuilder sb6 = new System.Text.StringBuilder(200);
            System.Text.StringBuilder sb7 = new System.Text.StringBuilder(20);
            int RecordCount = 0;
            bool bFoundRows = false;
            PersonID = "";
            PersonName = "";
            OrgID = "";
            OrgName = "";
            bMorePeople = false;
            bMoreOrgs = false;
            string sParam, sPersonID = "", sOrgID = "", sTypSubj = "", sPersonName = "", sOrgName = "";
            sParam = "((\"ic_b\" = 8469) and (\"u_b\" = 10)) and (\"" + SpojeniEmailID + "\" = '" + QIStrings.DoubleApostrophe(Email) + "')";
            if (ThisAddIn.oPlugin.bComDll)
            {
                // The dataset can still be open from an earlier lookup, so it is closed before the
                // new FILTER is applied and then reopened.
                if (DS.Active())
                    DS.Close();
                DS.SetParam("FILTER", sParam);
                DS.Open();
                RecordCount = DS.RecordCount();
                if (RecordCount == 1)
                {
                    sPersonID = DS.GetFieldValue(SpojeniOsobaICID) + "," + DS.GetFieldValue(SpojeniOsobaUID);
                    sPersonName = QIStrings.IsNull(DS.GetFieldValue(SpojeniOsobaJmenoID));
                    sTypSubj = QIStrings.IsNull(DS.GetFieldValue(SpojeniTypSubjID));
                    // When SpojeniPobockaICID has a value, the SpojeniPobocka fields supply the
                    // organisation ID and name; otherwise the SpojeniOrg fields do.
                    if (DS.GetFieldValue(SpojeniPobockaICID) != null)
                    {
                        sOrgID = DS.GetFieldValue(SpojeniPobockaICID) + "," + DS.GetFieldValue(SpojeniPobockaUID);
                        sOrgName = QIStrings.IsNull(DS.GetFieldValue(SpojeniPobockaNazevID));
                    }
                    else
                    {
                        sOrgID = DS.GetFieldValue(SpojeniOrgICID) + "," + DS.GetFieldValue(SpojeniOrgUID);
                        sOrgName = QIStrings.IsNull(DS.GetFieldValue(SpojeniOrgNazevID));
                    }
                }
            }
            else
            {
                if (EConnectCls.DSActive(HDS) == 1)
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref Value);
                if ((ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", sParam, sParam.Length), ref Value) >= 0) &&
                    (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref Value) >= 0))
                {
                    RecordCount = EConnectCls.DSRecordCount(HDS);
                    if (RecordCount == 1)
                    {
                        // The native path reads the SpojeniOrg fields only.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOsobaICID, sb1, sb1.Capacity), ref HValueLen1);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOsobaUID, sb2, sb2.Capacity), ref HValueLen2);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOsobaJmenoID, sb3, sb3.Capacity), ref ValueLen1);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOrgICID, sb4, sb4.Capacity), ref HValueLen3);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOrgUID, sb5, sb5.Capacity), ref HValueLen4);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniOrgNazevID, sb6, sb6.Capacity), ref ValueLen2);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniTypSubjID, sb7, sb7.Capacity), ref HValueLen5);
                        // Each buffer is cut to the length that CheckQIError leaves in its ref
                        // argument; a length of 6 keeps the buffer's first 6 characters.
                        sPersonID = sb1.ToString(0, HValueLen1) + "," + sb2.ToString(0, HValueLen2);
                        sOrgID = sb4.ToString(0, HValueLen3) + "," + sb5.ToString(0, HValueLen4);
                        sTypSubj = sb7.ToString(0, HValueLen5);
                        sPersonName = sb3.ToString(0, ValueLen1);
                        sOrgName = sb6.ToString(0, ValueLen2);
                    }
                }
            }

            if (RecordCount > 1)
            {
                bMorePeople = true;
                bMoreOrgs = true;
            }
            else if (RecordCount == 1)
            {
                // Type "3" is handled exactly like type "1".
                if (sTypSubj == "1" || sTypSubj == "3")
                {
                    PersonID = sPersonID;
                    PersonName = sPersonName;
                    // Empty IC and UID parts join to just ",", which marks a person without an
                    // organisation, so the organisation outputs stay empty.
                    if (sOrgID != ",")
                    {
                        OrgID = sOrgID;
                        OrgName = sOrgName;
                    }
                    bFoundRows = true;
                }
                else if (sTypSubj == "2")
                {
                    // For type "2" the person columns describe the organisation itself.
                    OrgID = sPersonID;
                    OrgName = sPersonName;
                    bFoundRows = true;
                }
            }
            return bFoundRows;
        }

        /// <summary>
        /// Runs on every address selection. It clears person and organisation, then, if the
        /// plugin's PrecheckPerson option is on, prefills them from FindSubjectByEmail for the
        /// chosen address. Setting a text box fires TextChanged, which clears its ID, so each ID is
        /// assigned only after its text.
        /// </summary>
        private void InitValues()
        {
            PersonID = "";
            textBoxPerson.Text = "";
            OrgID = "";
            textBoxOrg.Text = "";
            string sPersonID, sPersonName, sOrgID, sOrgName;
            if ((ThisAddIn.oPlugin.PrecheckPerson))
            {
                if (this.FindSubjectByEmail(this.comboBoxEmail.Text, out sPersonID, out sPersonName, out sOrgID, out sOrgName))
                {
                    textBoxPerson.Text = sPersonName;
                    PersonID = sPersonID;
                    textBoxOrg.Text = sOrgName;
                    OrgID = sOrgID;
                }
            }
            SetButtons();
        }

        /// <summary>
        /// Recomputes enabled and visible states from the current mode and checkboxes. The address
        /// combo is enabled only with at least two addresses, and the attachment picker only for a
        /// single mail with saving ticked. It is called on show, on each address change and when
        /// the save-attachments box toggles.
        /// </summary>
        private void SetButtons()
        {
            comboBoxEmail.Enabled = comboBoxEmail.Items.Count > 1;
            btnSource.Visible = !MultipleEmailMode && ThisAddIn.oPlugin.Ladeni;
            btnSelectAttach.Enabled = !MultipleEmailMode && checkBoxSaveAttachments.Checked;
            textBoxSelectedAttach.Enabled = !MultipleEmailMode && checkBoxSaveAttachments.Checked;
        }

        // v 1.2.45
        public void testSentItems()
        {
            // Walks the Sent Items folder, restricted to items whose PR_SENDER_ENTRYID is set, and
            // resolves each sender entry ID to an address entry and Exchange user. Any error is
            // shown in a message box.
            string sSenderEntryID = "";
            string sRecipient = "";
            Items items;
            string PR_SENDER_ENTRYID = "http://schemas.microsoft.com/mapi/proptag/0x0C190102";
            // The "@SQL=" prefix makes Items.Restrict take a DASL expression on the property tag
            // instead of a Jet-style filter.
            string Restriction = "@SQL=" +
            "Not(\"" + PR_SENDER_ENTRYID + "\"" + " " + "Is Null)";
            NameSpace ns = ThisAddIn.oPlugin.oOutlook.GetNamespace("MAPI");
            Folder folder = ns.GetDefaultFolder(OlDefaultFolders.olFolderSentMail) as Folder;
            items = folder.Items.Restrict(Restriction);
            try
            {
                foreach (MailItem oMailItem in items)
                {
                    Microsoft.Office.Interop.Outlook.PropertyAccessor Props = oMailItem.PropertyAccessor;
                    sSenderEntryID = Props.BinaryToString(Props.GetProperty(PR_SENDER_ENTRYID));
                    Microsoft.Office.Interop.Outlook.AddressEntry addrEntry = oMailItem.Session.GetAddressEntryFromID(sSenderEntryID);
                    ExchangeUser exchUser = addrEntry.GetExchangeUser();
                    sRecipient = oMailItem.To;
                }
            }
            catch (Exception eee)
            {
                MessageBox.Show(eee.ToString());
            }
        }

        // v 1.2.51
        private string GetReplyAddress(MailItem mail)
        {
            // Joins the addresses of the mail's reply-to recipients with "; ", so two entries give
            // "a@x; b@y" and none give "". The collection is 1-based, as Outlook COM collections
            // are, and each recipient is released right after use.
            string sReplyAddress = "";

            if (mail.ReplyRecipients == null)
            {
                MessageBox.Show("ERROR: MailItem.ReplyRecipients is null!");
            }
            Recipients recipients = mail.ReplyRecipients;
            for (int i = 1; i <= recipients.Count; i++)
            {
                Recipient recipient = recipients[i];
                sReplyAddress += (sReplyAddress != "" ? "; " : "") + recipient.Address;
                ThisAddIn.oPlugin.Release(recipient);
                recipient = null;
            }
            ThisAddIn.oPlugin.Release(recipients);
            recipients = null;
            return sReplyAddress;
        }

        // v 1.2.74
        private string GetMessageHeaders(MailItem mail)
        {
            string strVal;
            strVal = "";
            // Reads one string property through the mail's PropertyAccessor, the same property
            // GetMessageID stores in sourceText. btnSource shows it as the first part of the mail
            // source, and the accessor is released before returning.
            PropertyAccessor Props = mail.PropertyAccessor;
            strVal = (string)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x007D001E");
            ThisAddIn.oPlugin.Release(Props);
            Props = null;
            return strVal;
        }
        private string GetMessageID(MailItem mail)
        {
            // Returns the message ID used in the filing parameters and, as a side effect,
            // refreshes sourceText. When the direct ID property is empty but header text exists,
            // it finds the first line containing message-id, matched case-insensitively, and keeps
            // the part after the colon.
            string strVal;
            strVal = "";
            PropertyAccessor Props = mail.PropertyAccessor;
            sourceText = (string)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x007D001E");
            if (sourceText == null) sourceText = "";
            strVal = (string)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001E");
            if ((strVal == "") && (sourceText != ""))
            {
                int inStart = sourceText.ToLower().IndexOf("message-id:");
                if (inStart >= 0)
                {
                    // The line ends at the next newline, and the length drops one more character,
                    // the carriage return of a CRLF line. For "Message-ID: <a@b>\r\n" starting at
                    // 0 with the newline at 18, 17 characters are kept, giving "Message-ID:
                    // <a@b>".
                    int inEnd = sourceText.IndexOf("\n", inStart);
                    if (inEnd > inStart)
                    {
                        string messageIDStr = sourceText.Substring(inStart, inEnd - inStart - 1);
                        strVal = QIStrings.RByStr(messageIDStr, ":").TrimStart();
                    }
                }
            }
            ThisAddIn.oPlugin.Release(Props);
            Props = null;
            return strVal;
        }
        // V 1.2.68
        private string GetSenderEmailAddress(Microsoft.Office.Interop.Outlook.MailItem oMailItem)
        {
            // Returns the sender's SMTP address. For non-Exchange senders SenderEmailAddress is
            // returned unchanged. For "EX" senders the Exchange user's PrimarySmtpAddress replaces
            // it; when no user is found, a distribution list's address is used instead. Errors are
            // logged and the raw value is kept, and null becomes an empty string.
            string sSenderEmailAddress = oMailItem.SenderEmailAddress;
            if (oMailItem.SenderEmailType == "EX")
            {
                // Handle Exchange repsonses
                try
                {
                    ExchangeUser ExchUser = null;
                    AddressEntry AddrEntry = null;
                    // Version 14 and later expose MailItem.Sender directly; older versions resolve
                    // the address through a recipient created in the MAPI namespace.
                    if (ThisAddIn.oPlugin.OutlookMajorVersion >= 14)
                    {
                        // Outlook 2010
                        AddrEntry = oMailItem.Sender;
                        if (AddrEntry != null)
                            ExchUser = AddrEntry.GetExchangeUser();
                    }
                    else
                    {
                        NameSpace nms = Globals.ThisAddIn.Application.GetNamespace("MAPI");
                        if (nms != null)
                        {
                            Recipient oDirUser = nms.CreateRecipient(oMailItem.SenderEmailAddress);
                            if (oDirUser != null)
                            {
                                AddressEntry ae = oDirUser.AddressEntry;
                                if ((oDirUser != null) && (oDirUser.AddressEntry != null)) ExchUser = oDirUser.AddressEntry.GetExchangeUser();
                                ThisAddIn.oPlugin.Release(ae);
                                ae = null;
                            }
                            ThisAddIn.oPlugin.Release(oDirUser);
                            oDirUser = null;
                        }
                        ThisAddIn.oPlugin.Release(nms);
                        nms = null;
                    }
                    if (ExchUser != null)
                    {
                        sSenderEmailAddress = ExchUser.PrimarySmtpAddress;
                    }
                    else
                    {
                        ExchangeDistributionList exchDL = AddrEntry.GetExchangeDistributionList();
                        if (exchDL != null) sSenderEmailAddress = exchDL.PrimarySmtpAddress;
                        ThisAddIn.oPlugin.Release(exchDL);
                        exchDL = null;
                    }
                    // Each COM object fetched here goes through the plugin's Release helper once
                    // its value has been copied out.
                    ThisAddIn.oPlugin.Release(ExchUser);
                    ExchUser = null;
                    ThisAddIn.oPlugin.Release(AddrEntry);
                    AddrEntry = null;
                }
                catch (Exception err)
                {
                    ThisAddIn.oPlugin.AddStringToLog("Error in SendEmailToQI.SendThisEmailToQI() - sender: " + err.Message + (err.InnerException == null ? "" : "\nInnerException: " + err.InnerException.Message));
                }
            }
            return sSenderEmailAddress ?? string.Empty;
        }

        /// <summary>
        /// Prepares the form from the mail or mails: it infers the email type, fills the address
        /// combo and sets up attachment options. For a single mail, the result comes straight from
        /// CheckMailItem. Exceptions are passed to DoException, and the method returns whatever
        /// result held when the exception was thrown.
        /// </summary>
        private bool InitEmail()
        {
            bool result = false;
            try
            {
                if (oMailItem != null)
                {
                    // oEmailType is passed by ref, and CheckMailItem infers a type only while it
                    // is Unknown. A type the user picked in the combo therefore survives the rerun
                    // for a single mail.
                    result = CheckMailItem(oMailItem, ref oEmailType);
                }
                else if (oMailItems != null)
                {
                    // Mails are checked in order; once one returns false, the && skips
                    // CheckMailItem for the rest.
                    result = true;
                    MultipleEmailMode = true;
                    ThisAddIn.EmailType newEmailType = ThisAddIn.EmailType.Unknown;
                    foreach (MailItem oMailItem in oMailItems)
                    {
                        ThisAddIn.EmailType oEmailTypeTmp = ThisAddIn.EmailType.Unknown;
                        result = result && CheckMailItem(oMailItem, ref oEmailTypeTmp);
                        // Each mail starts from Unknown. The combined type is the first mail's
                        // type, and the loop stops with Unknown at the first mail that differs.
                        // Example: Sent, Sent gives Sent; Sent, Received gives Unknown, which
                        // becomes Received below.
                        if (newEmailType == ThisAddIn.EmailType.Unknown)
                            newEmailType = oEmailTypeTmp;
                        else if (newEmailType != ThisAddIn.EmailType.Unknown)
                            if (oEmailTypeTmp != newEmailType)
                            {
                                newEmailType = ThisAddIn.EmailType.Unknown;
                                break;
                            }
                    }
                    // Skipped while the user is changing the type, so the combo's choice stays.
                    // Otherwise a mixed set is treated as received, and the save box is re-enabled
                    // with the plugin's SaveAttachments setting, overriding what CheckMailItem set
                    // for the last mail.
                    if (!this.EmailTypeChanging)
                    {
                        oEmailType = newEmailType;
                        if (oEmailType == ThisAddIn.EmailType.Unknown)
                            oEmailType = ThisAddIn.EmailType.Received;
                        this.checkBoxSaveAttachments.Enabled = true;
                        this.checkBoxSaveAttachments.Checked = ThisAddIn.oPlugin.SaveAttachments;
                    }
                }
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
            }

            return result;
        }

        /// <summary>
        /// Decides whether one mail was sent or received, adds the relevant addresses to
        /// comboBoxEmail and sets up attachment selection. The type is inferred only while
        /// aEmailType is Unknown, in this order: sender is a profile account (Sent), a recipient is
        /// (Received), the mail is in the default Sent Items (Sent) or Inbox (Received), otherwise
        /// Received. Received mails contribute their sender, sent mails their recipients, without
        /// duplicates.
        /// </summary>
        private bool CheckMailItem(MailItem oMailItem, ref ThisAddIn.EmailType aEmailType)
        {
            bool result;

            Microsoft.Office.Interop.Outlook.MAPIFolder oInbox = null;
            Microsoft.Office.Interop.Outlook.MAPIFolder oSendMail = null;
            Microsoft.Office.Interop.Outlook.MAPIFolder oParentFolder = null;
            // A missing plugin, Outlook instance or namespace ends the check with an exception,
            // which InitEmail passes to DoException.
            Microsoft.Office.Interop.Outlook.NameSpace ns = ThisAddIn.oPlugin?.oOutlook?.GetNamespace("MAPI");
            if (ns == null)
            {
                throw new Exception("CheckMailItem: Variable NameSpace is null!");
            }
            Microsoft.Office.Interop.Outlook.Accounts accounts = ns.Accounts;
            if (accounts == null)
            {
                throw new Exception("CheckMailItem: Variable Accounts is null!");
            }
            Microsoft.Office.Interop.Outlook.Recipients recipients = null;
            List<string> lstUserEmail = new List<string>();

            // Account addresses are stored lowercased, and the sender and recipient addresses are
            // lowercased before Contains, so the comparison ignores case.
            foreach (Microsoft.Office.Interop.Outlook.Account account in accounts)
            {
                if (account != null && !string.IsNullOrEmpty(account.SmtpAddress))
                {
                    lstUserEmail.Add(account.SmtpAddress.ToLower());
                }
                ThisAddIn.oPlugin.Release(account);
            }

            result = true;
            if (!result)
            {
                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strMessageIdEmpty"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return result;
            }

            string strSenderEmailAddress = GetSenderEmailAddress(oMailItem);

            if (aEmailType == ThisAddIn.EmailType.Unknown && !string.IsNullOrEmpty(strSenderEmailAddress))
            {
                if (lstUserEmail.Contains(strSenderEmailAddress?.ToLower()))
                    aEmailType = ThisAddIn.EmailType.Sent;
            }

            #region recipients

            recipients = oMailItem.Recipients;
            if (recipients != null)
            {
                string strRecipEMail;
                // The loop stops at the first recipient that belongs to the user, and does not run
                // at all once the sender check has set the type.
                for (int iRecipIndex = 1; iRecipIndex <= recipients.Count && aEmailType == ThisAddIn.EmailType.Unknown; iRecipIndex++)
                {
                    // pokud se podařilo odesilatele určit na "odeslau poštu", tak nemá význam pokračovat
                    if (aEmailType == ThisAddIn.EmailType.Unknown && recipients[iRecipIndex] != null)
                    {
                        strRecipEMail = ThisAddIn.oPlugin.GetRecipientEmailAddress(recipients[iRecipIndex]);
                        if (strRecipEMail != null && lstUserEmail.Contains(strRecipEMail.ToLower()))
                            aEmailType = ThisAddIn.EmailType.Received;
                    }
                }
            }

            #endregion recipients

            #region folder
            // Folders are compared by EntryID rather than by object reference.
            oInbox = ns.GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            oSendMail = ns.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail);
            if (oMailItem.Parent is Microsoft.Office.Interop.Outlook.MAPIFolder)
                oParentFolder = (Microsoft.Office.Interop.Outlook.MAPIFolder)oMailItem.Parent;
            if (aEmailType == ThisAddIn.EmailType.Unknown && oParentFolder != null && oSendMail != null && oParentFolder.EntryID == oSendMail.EntryID)
                aEmailType = ThisAddIn.EmailType.Sent;
            else if (aEmailType == ThisAddIn.EmailType.Unknown && oParentFolder != null && oInbox != null && oParentFolder.EntryID == oInbox.EntryID)
                aEmailType = ThisAddIn.EmailType.Received;
            // This fallback means a definite type always leaves the inference.
            if (aEmailType == ThisAddIn.EmailType.Unknown) aEmailType = ThisAddIn.EmailType.Received;

            #endregion folder
            if (aEmailType == ThisAddIn.EmailType.Received || (aEmailType == ThisAddIn.EmailType.Unknown))
            {
                if (!string.IsNullOrEmpty(strSenderEmailAddress) && !comboBoxEmail.Items.Contains(strSenderEmailAddress))
                {
                    // Jestli je zprava prijata, tak odesilatel muze byt hledanou osobou
                    comboBoxEmail.Items.Add(strSenderEmailAddress);
                }
            }
            if (recipients != null && (aEmailType == ThisAddIn.EmailType.Sent || aEmailType == ThisAddIn.EmailType.Unknown))
            {
                string strRecipEmailAddress;
                for (int i = 1; i <= recipients.Count; i++)
                {
                    strRecipEmailAddress = recipients[i].Address;
                    // The raw Address is tested first. For a new one, the SMTP form from its
                    // address entry is used, or the raw Address is kept if resolving throws. The
                    // second Contains check covers a resolved form that is already listed.
                    if (!string.IsNullOrEmpty(strRecipEmailAddress) && !comboBoxEmail.Items.Contains(strRecipEmailAddress))
                    {
                        try
                        {
                            strRecipEmailAddress = ThisAddIn.oPlugin.GetAddressEntryEmailAddress(recipients[i].AddressEntry);
                        }
                        catch (Exception err)
                        {
                            ThisAddIn.oPlugin.AddStringToLog("Error in SendEmailToQI.InitEmail() - recipient: " + err.Message + (err.InnerException == null ? "" : "\nInnerException: " + err.InnerException.Message));
                        }
                        if (!comboBoxEmail.Items.Contains(strRecipEmailAddress))
                            comboBoxEmail.Items.Add(strRecipEmailAddress);
                    }
                }
            }

            #region attachments

            // SelectAttachments is built over this mail's attachments with "*" as the starting
            // list. Its display text fills the read-only box, and its index list becomes
            // _selectedAttachments.
            SelectAttachments attachmentsSelect = new SelectAttachments(oMailItem.Attachments);
            attachmentsSelect.SetAttachmentsList("*", oMailItem);
            this.textBoxSelectedAttach.Text = attachmentsSelect.SelectedAttachments;
            this._selectedAttachments = attachmentsSelect.GetAttachmentsListStr(false);

            // With no regular attachments the save option is disabled and unchecked; otherwise it
            // starts from the plugin's SaveAttachments setting. Changing Checked fires
            // CheckedChanged, which reruns SetButtons.
            this.checkBoxSaveAttachments.Enabled = this._selectedAttachments != "";
            this.checkBoxSaveAttachments.Checked = ThisAddIn.oPlugin.SaveAttachments && this._selectedAttachments != "";
            this.btnSelectAttach.Enabled = !MultipleEmailMode && this._selectedAttachments != "";
            #endregion attachments
            // The folder, namespace, account and recipient objects are released before returning.
            ThisAddIn.oPlugin.Release(oParentFolder);
            oParentFolder = null;
            ThisAddIn.oPlugin.Release(oInbox);
            oInbox = null;
            ThisAddIn.oPlugin.Release(oSendMail);
            oSendMail = null;
            ThisAddIn.oPlugin.Release(ns);
            ns = null;
            ThisAddIn.oPlugin.Release(accounts);
            accounts = null;
            ThisAddIn.oPlugin.Release(recipients);
            recipients = null;
            return result;
        }

        /// <summary>
        /// Loads the form on show, and is run again by the type combo after ResetValues. The first
        /// pass fixes the form height. Every pass refreshes the buttons, opens the dataset,
        /// inspects the mail and selects the first address, which fires
        /// comboBoxEmail_SelectedIndexChanged and so InitValues.
        /// </summary>
        private void SendEmailToQI_Shown(object sender, EventArgs e)
        {
            this.Icon = QIOutlookAddIn.Properties.Resources.FormIcon;
            try
            {
                if (FirstShowed)
                {
                    FirstShowed = false;
                    // The height makes the client area end just below labelMarkBottom and the
                    // bottom panel, then adds the frame. Example: marker at 300 with height 13 and
                    // bottom margin 3, panel margin 3 and height 40, no padding and 39 pixels of
                    // frame give 398.
                    int newFormHeight = ThisAddIn.GetControlLocInForm(this.labelMarkBottom).Y +
                        this.labelMarkBottom.Size.Height +
                        this.labelMarkBottom.Margin.Bottom +
                        this.panelBottom.Margin.Top +
                        this.panelBottom.Size.Height +
                        this.Padding.Bottom +
                        (this.Height - this.ClientSize.Height);
                    // Equal minimum and maximum heights let the user resize only the width. The
                    // saved size applied next has its height held to these bounds.
                    this.MinimumSize = new Size(this.MinimumSize.Width, newFormHeight);
                    this.MaximumSize = new Size(this.MaximumSize.Width, newFormHeight);
                    this.Height = newFormHeight;
                    labelMarkBottom.Visible = ThisAddIn.oPlugin.Ladeni;
                    try
                    {
                        // A failure while reading the saved size is ignored, so the form keeps the
                        // computed size.
                        if (Properties.Settings.Default.SendEmailToQIFormSize != Size.Empty)
                        {
                            Size = Properties.Settings.Default.SendEmailToQIFormSize;
                        }
                    }
                    catch
                    { }
                    cbSendEmailFormatted.Checked = ThisAddIn.oPlugin.SendEmailFormatted;
                }
                SetButtons();
                // Repaints the form before the connection and dataset work starts.
                Update();
                // If OpenDR fails it has already closed the form, and the mail is not inspected.
                if (OpenDR())
                {
                    if (!InitEmail())
                        this.Close();
                    // On first show, or after ResetValues, the combo has no selection, so
                    // assigning index 0 raises SelectedIndexChanged. An index that is already 0
                    // would not raise it.
                    if (comboBoxEmail.Items.Count > 0)
                        if (comboBoxEmail.SelectedIndex != 0)
                            comboBoxEmail.SelectedIndex = 0;

                }
                this.ActiveControl = this.textBoxPerson;
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
            }
        }

        private void TextBoxSelectAll(object sender)
        {
            // Selects the whole text of the sender and repaints it at once; senders that are not a
            // TextBox are ignored.
            if (sender is TextBox)
            {
                ((TextBox)sender).SelectAll();
                ((TextBox)sender).Update();
            }
        }

        private void SendEmailToQI_FormClosed(object sender, FormClosedEventArgs e)
        {
            // CloseDR runs first, so the dataset is destroyed and the connection released even if
            // saving the settings fails. The current Size is stored for the next Shown, and the
            // address list is cleared.
            try
            {
                this.CloseDR();
                Properties.Settings.Default.SendEmailToQIFormSize = Size;
                Properties.Settings.Default.Save();
                this.comboBoxEmail.Items.Clear();
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
            }
        }


        public static string ConvertBytesToString(byte[] bytes)
        {
            // Decodes with StreamReader's default UTF-8 encoding, which also recognises a
            // byte-order mark. Disposing the reader also disposes the stream.
            string result = string.Empty;
            MemoryStream stream = new MemoryStream(bytes);
            stream.Position = 0;
            using (StreamReader reader = new StreamReader(stream))
            {
                result = reader.ReadToEnd();
            }
            return result;
        }

        private bool GetSMTPAddressForRecipients(MailItem MailItem, out string sTo, out string sCC, out string sBCC)
        {
            // Splits the mail's recipients into To, CC and BCC strings, each joined with "; ".
            // Exchange address entries are replaced by their SMTP address from
            // GetAddressEntryEmailAddress; others keep Recipient.Address. Recipients of any other
            // type are left out. Each recipient and the collection are released, and true is
            // returned after the loop.
            Recipients recips = MailItem.Recipients;
            bool bAddressFound = false;

            sTo = "";
            sCC = "";
            sBCC = "";

            string recipAddress;
            foreach (Microsoft.Office.Interop.Outlook.Recipient oRecip in recips)
            {
                recipAddress = oRecip.Address;
                if ((oRecip != null) && (oRecip.AddressEntry != null))
                {
                    AddressEntry AddrEntry = oRecip.AddressEntry;
                    if (AddrEntry.Type == "EX")
                    {
                        recipAddress = ThisAddIn.oPlugin.GetAddressEntryEmailAddress(AddrEntry);
                    }
                    ThisAddIn.oPlugin.Release(AddrEntry);
                    AddrEntry = null;
                }
                // Type is compared with the OlMailRecipientType values cast to int. A second CC
                // recipient b@y after a@x gives "a@x; b@y".
                switch (oRecip.Type)
                {
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olTo:
                        sTo += (sTo != "" ? "; " : "") + recipAddress;
                        break;
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olCC:
                        sCC += (sCC != "" ? "; " : "") + recipAddress;
                        break;
                    case (int)Microsoft.Office.Interop.Outlook.OlMailRecipientType.olBCC:
                        sBCC += (sBCC != "" ? "; " : "") + recipAddress;
                        break;
                }
                ThisAddIn.oPlugin.Release(oRecip);
            }
            ThisAddIn.oPlugin.Release(recips);
            recips = null;
            bAddressFound = true;
            return bAddressFound;
        }

        private int SendThisEmailToQI(MailItem oMailItem)
        {
            // Files one mail and returns a status that is negative on failure. Unsaved mails are
            // refused with a message. Otherwise header, body, link and attachment data go into a
            // NameValueCollection, which is flattened with '\0' separators for the filing macro.
            // On success an optional second macro links the address to a subject. The mail is then
            // marked with the EmailIsInQI property, and any exception gives -1.
            int Value = 1;
            string strOut;
            string strAttachmentName, resultStr;
            string AttachmentContentID;
            try
            {
                if (oMailItem.Saved)
                {
                    // DruhKom is "2" for sent mail and "1" otherwise. Sent mail uses its creation
                    // time where received mail uses the received time.
                    string SentMail = (oEmailType == ThisAddIn.EmailType.Sent ? "2" : "1");
                    // HTML formatting is sent only when the box is ticked and the body format is
                    // HTML; HTMLText then carries the HTML body alongside the plain Body.
                    string FormatTextu = cbSendEmailFormatted.Checked ? (oMailItem.BodyFormat == OlBodyFormat.olFormatHTML ? "1" : "0") : "0";
                    DateTime DatVytv = oEmailType == ThisAddIn.EmailType.Sent ? oMailItem.CreationTime : oMailItem.ReceivedTime;
                    string ParamString;
                    NameValueCollection Parameters = new NameValueCollection();
                    // Assigning through the NameValueCollection indexer replaces the earlier
                    // value, so Akce is "1" when the filing call is made.
                    Parameters["Akce"] = "0";
                    Parameters["IdentZpravy"] = GetMessageID(oMailItem);
                    Parameters["Akce"] = "1";
                    string strSenderEmailAddress = GetSenderEmailAddress(oMailItem);
                    Parameters["AdrOdes"] = strSenderEmailAddress;
                    string sTo, sCC, sBCC;
                    if (GetSMTPAddressForRecipients(oMailItem, out sTo, out sCC, out sBCC))
                    {
                        Parameters["Komu"] = sTo;
                        Parameters["Kopie"] = sCC;
                        Parameters["Skryta"] = sBCC;
                    }
                    else
                    {
                        Parameters["Komu"] = oMailItem.To;
                        Parameters["Kopie"] = oMailItem.CC;
                        Parameters["Skryta"] = oMailItem.BCC;
                    }
                    Parameters["AdrOdpoved"] = GetReplyAddress(oMailItem);
                    // Dates use an invariant "yyyy-MM-dd HH:mm:ss" pattern, so they do not depend
                    // on the user's culture.
                    Parameters["DatOdes"] = oMailItem.SentOn.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    Parameters["DatVytv"] = DatVytv.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    Parameters["DruhKom"] = SentMail;
                    Parameters["FormatTextu"] = FormatTextu;
                    if (FormatTextu == "1")
                    {
                        Parameters["HTMLText"] = oMailItem.HTMLBody;
                    }
                    Parameters["IdentOdes"] = oMailItem.SenderName;
                    Parameters["Predmet"] = oMailItem.Subject;
                    Parameters["TextZpravy"] = oMailItem.Body;
                    Parameters["EmailEntryID"] = oMailItem.EntryID;
                    // Attachments are transferred only when the save checkbox is both enabled and
                    // ticked.
                    Parameters["PrenasetPrilohy"] = this.checkBoxSaveAttachments.Enabled ? (this.checkBoxSaveAttachments.Checked ? "1" : "0") : "0";
                    Parameters["Poznamka"] = textBoxNote.Text;
                    // Each link is sent only when its ID is resolved and its box is ticked. Typed
                    // but unresolved text never reaches the macro, because btnSave_Click opens the
                    // picker first.
                    if ((PersonID != "") && checkBoxPerson.Checked)
                        Parameters["PersonID"] = PersonID;
                    if ((OrgID != "") && checkBoxOrg.Checked)
                        Parameters["OrgID"] = OrgID;
                    if ((ActionID != "") && checkBoxAction.Checked)
                        Parameters["ActionID"] = ActionID;
                    if ((DocumentID != "") && checkBoxDocument.Checked)
                        Parameters["DocumentID"] = DocumentID;
                    Parameters["DataVersion"] = "2.0";

                    // One temporary file name is reused for every attachment that has to go
                    // through disk; each copy is deleted right after it is read.
                    string sFileName = ThisAddIn.oPlugin.GetTempFileName("tmp");
                    NameValueCollection prilohy = new NameValueCollection();
                    NameValueCollection vlozene = new NameValueCollection();
                    Attachments oAttachments = oMailItem.Attachments;
                    // The collection is 1-based, and j is also the index looked up in
                    // _selectedAttachments.
                    for (int j = 1; j <= oAttachments.Count; j++)
                    {
                        Attachment oAttachment = oAttachments[j];
                        PropertyAccessor Props = oAttachment.PropertyAccessor;
                        strAttachmentName = oAttachment.FileName;
                        byte[] content = null;
                        try
                        {
                            // The content is first read as a binary MAPI property; if that throws,
                            // the attachment is saved to the temp file and read back.
                            content = (byte[])Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37010102");
                        }
                        catch
                        {
                            oAttachment.SaveAsFile(sFileName);
                            content = System.IO.File.ReadAllBytes(sFileName);
                            System.IO.File.Delete(sFileName);
                        }
                        // The bytes are turned into text by ThisAddIn.ByteArrayToString and packed
                        // as name:content.
                        resultStr = ThisAddIn.ByteArrayToString(content);
                        // A regular attached file often has no content ID, and reading it then throws.
                        try { AttachmentContentID = (string)Props.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001E"); }
                        catch { AttachmentContentID = ""; }

                        // attachment is a regular one if attachment method is olByValue or olEmbeddedItem, it's not "hidden inline attachment" and the HTML body doesn't refer to its AttachmentContentID
                        if (SelectAttachments.IsRegularAttachment(oAttachment, oMailItem))
                        {
                            // add attachment only if saving attachments is required and it is selected
                            if (this.checkBoxSaveAttachments.Enabled && checkBoxSaveAttachments.Checked && ((";" + this._selectedAttachments + ";").Contains(";" + j.ToString() + ";") || MultipleEmailMode))
                                prilohy.Add(j.ToString(), strAttachmentName + ':' + resultStr);
                        }
                        else
                        {
                            // Inline attachments are keyed by content ID, and only the first
                            // attachment for each ID is kept. Those lacking an ID or a file name
                            // are left out.
                            if ((AttachmentContentID != "") && strAttachmentName != "")
                            {
                                string existingItem = vlozene.Get(AttachmentContentID);
                                // add item only if doesn't exist by this key yet
                                if (string.IsNullOrEmpty(existingItem))
                                    vlozene.Add(AttachmentContentID, strAttachmentName + ':' + resultStr);
                            }
                        }
                        ThisAddIn.oPlugin.Release(oAttachment);
                        oAttachment = null;
                        ThisAddIn.oPlugin.Release(Props);
                        Props = null;
                    }
                    Parameters["Prilohy"] = QIStrings.NameValueCollectionToString(prilohy, '\u0001');
                    Parameters["VlozenePril"] = QIStrings.NameValueCollectionToString(vlozene, '\u0001');
                    strOut = QIStrings.NameValueCollectionToString(Parameters, '\0');
                    MailID = "";
                    // The macro returns a status, negative on failure, and writes its output to
                    // MailID.
                    Value = ThisAddIn.QICallMacroClient("8119491,10", strOut, out this.MailID);
                    if (Value >= 0)
                    {
                        if (Value >= 0)
                        {
                            // v 1.2.52
                            if (((PersonID != "") && checkBoxPerson.Checked) || ((OrgID != "") && checkBoxOrg.Checked))
                            {
                                // The collection is reused for the link macro. It is first called
                                // with Akce "0"; only a null or "jeClen" result prompts the user,
                                // and Yes repeats the call with Akce "1".
                                Parameters.Clear();
                                Parameters["Akce"] = "0";
                                // The address selected in the combo is linked when the combo has
                                // items; otherwise the sender address is used.
                                if (comboBoxEmail.Items.Count > 0)
                                    Parameters["Email"] = comboBoxEmail.Text;
                                else
                                    Parameters["Email"] = strSenderEmailAddress;

                                // With both links ticked, the person goes into RelID and the
                                // organisation into OrgID. With only one, that ID goes into RelID;
                                // for example, only the organisation ticked gives RelID set to
                                // OrgID.
                                if ((PersonID != "") && checkBoxPerson.Checked && (OrgID != "") && checkBoxOrg.Checked)
                                {
                                    Parameters["RelID"] = PersonID;
                                    Parameters["OrgID"] = OrgID;
                                }
                                else if ((PersonID != "") && checkBoxPerson.Checked)
                                {
                                    Parameters["RelID"] = PersonID;
                                }
                                else if ((OrgID != "") && checkBoxOrg.Checked)
                                {
                                    Parameters["RelID"] = OrgID;
                                }
                                // This macro takes tab-separated parameters, unlike the
                                // '\0'-separated filing call.
                                ParamString = QIStrings.NameValueCollectionToString(Parameters, '\t');
                                Value = ThisAddIn.QICallMacroAS("11565209,10", ParamString, out this.Result);
                                if (Value >= 0)
                                {
                                    // "jeClen" formats strAddEmailOrg with the address, person and
                                    // organisation names. Null formats strAddEmail with the
                                    // address and the person name, or the organisation name when
                                    // no person ID is set.
                                    if (Result == null || Result == "jeClen")
                                    {
                                        string showMessage;
                                        if (Result == "jeClen")
                                        {
                                            showMessage = string.Format(ThisAddIn.oPlugin.rs.GetString("strAddEmailOrg"), Parameters["Email"], this.textBoxPerson.Text, this.textBoxOrg.Text);
                                        }
                                        else
                                        {
                                            showMessage = string.Format(ThisAddIn.oPlugin.rs.GetString("strAddEmail"), Parameters["Email"], PersonID != "" ? this.textBoxPerson.Text : this.textBoxOrg.Text);
                                        }
                                        DialogResult Confirm = MessageBox.Show(showMessage, "QI Outlook plugin",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                        if (Confirm == DialogResult.Yes)
                                        {
                                            Parameters["Akce"] = "1";
                                            ParamString = QIStrings.NameValueCollectionToString(Parameters, '\t');
                                            Value = ThisAddIn.QICallMacroAS("11565209,10", ParamString, out this.Result);
                                        }
                                    }
                                }
                            }
                        }
                        if ((Value >= 0) && (oMailItem != null))
                        {
                            #region mark email with user property

                            // Only an item with an EntryID receives the user property.
                            if (oMailItem.EntryID != null && oMailItem.EntryID != "")
                            {
                                if (!oMailItem.Saved)
                                {
                                    ThisAddIn.oPlugin.AddStringToLog(string.Format("SendThisEmailToQI - saved test: Zpráva \"{0}\" není uložena.", oMailItem.Subject), false);
                                }
                                ThisAddIn.oPlugin.DoShowMailFlag(true);
                                Microsoft.Office.Interop.Outlook.UserProperties oUserProperties = null;
                                Microsoft.Office.Interop.Outlook.UserProperty oUserProperty = null;
                                try
                                {
                                    oUserProperties = oMailItem.UserProperties;
                                    ThisAddIn.oPlugin.AddStringToLog(string.Format("SendThisEmailToQI - oUserProperties.Add, subject: {0}", oMailItem.Subject) + (!oMailItem.Saved ? " (zpráva není uložena)" : ""), true);
                                    // Adds the yes/no EmailIsInQI property, sets it to true and
                                    // saves the mail so the mark persists. The property objects
                                    // are released in finally, even if the save throws.
                                    oUserProperty = oUserProperties.Add("EmailIsInQI", Microsoft.Office.Interop.Outlook.OlUserPropertyType.olYesNo);
                                    if (oUserProperty != null)
                                    {
                                        oUserProperty.Value = true;
                                        ThisAddIn.oPlugin.AddStringToLog("SendThisEmailToQI - oUserProperties.Save", true);

                                        oMailItem.Save();
                                        ThisAddIn.oPlugin.AddStringToLog("SendThisEmailToQI - oUserProperties.Save - OK", true);
                                    }
                                }
                                finally
                                {
                                    ThisAddIn.oPlugin.Release(oUserProperties);
                                    oUserProperties = null;
                                    ThisAddIn.oPlugin.Release(oUserProperty);
                                    oUserProperty = null;
                                }
                            }
                            else
                            {
                                if (!oMailItem.Saved)
                                {
                                    ThisAddIn.oPlugin.AddStringToLog(string.Format("SendThisEmailToQI: Zpráva \"{0}\" není uložena. Před přenosem do QI nejdříve uložte změny provedené ve zprávě. (3)", oMailItem.Subject), false);
                                    MessageBox.Show(string.Format("Zpráva \"{0}\" není uložena. Před přenosem do QI nejdříve uložte změny provedené ve zprávě.", oMailItem.Subject));
                                }
                            }
                            #endregion
                        }
                    }
                    ThisAddIn.oPlugin.Release(oAttachments);
                    oAttachments = null;
                }
                else
                {
                    ThisAddIn.oPlugin.AddStringToLog(string.Format("Zpráva \"{0}\" není uložena. Před přenosem do QI nejdříve uložte změny provedené ve zprávě. (4)", oMailItem.Subject), false);
                    MessageBox.Show(string.Format("Zpráva \"{0}\" není uložena. Před přenosem do QI nejdříve uložte změny provedené ve zprávě.", oMailItem.Subject));
                    // A negative status makes btnSave_Click stop a multi-mail run and keep the
                    // form open.
                    Value = -1;
                }
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex);
                Value = -1;
            }
            return Value;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // First makes sure every ticked link with text has a resolved ID. The first unresolved
            // one opens its picker and the save ends there, so the user presses Save again after
            // choosing.
            if ((textBoxPerson.Text != "") && (PersonID == "") && checkBoxPerson.Checked)
            {
                btnSelectPerson.PerformClick();
                return;
            }
            if ((textBoxOrg.Text != "") && (OrgID == "") && checkBoxOrg.Checked)
            {
                btnSelectOrg.PerformClick();
                return;
            }
            if ((textBoxAction.Text != "") && (ActionID == "") && checkBoxAction.Checked)
            {
                btnSelectAction.PerformClick();
                return;
            }
            if ((textBoxDocument.Text != "") && (DocumentID == "") && checkBoxDocument.Checked)
            {
                btnSelectDocument.PerformClick();
                return;
            }

            // In multi mode the mails are filed in order until one fails. The form closes only
            // when all succeed, and mails filed before a failure stay filed.
            if (MultipleEmailMode)
            {
                bool result = true;
                for (int i = 0; result && (i < oMailItems.Length); i++)
                {
                    int Value = SendThisEmailToQI(oMailItems[i]);
                    result &= Value >= 0;
                }
                if (result)
                {
                    this.Close();
                }
            }
            else
            {
                // With a single candidate address, success closes the form. With several addresses
                // a success message appears and the form stays open, so another address from the
                // combo can be chosen and saved.
                int Value = SendThisEmailToQI(oMailItem);
                if ((Value >= 0))
                    if (comboBoxEmail.Items.Count == 1)
                    {
                        this.Close();
                    }
                    else
                        MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strActionSuccess"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void comboBoxEmail_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads the subject links for the selected address, then syncs the type combo with
            // oEmailType. The index is the enum value minus one, which relies on Received giving 0
            // and Sent giving 1, as in comboBoxEmailType_SelectedIndexChanged. The type combo is
            // not focused at this point, so its handler does not reset the form.
            InitValues();
            comboBoxEmailType.SelectedIndex = (int)oEmailType - 1;
        }

        private void btnSelectPerson_Click(object sender, EventArgs e)
        {
            // Opens the person picker prefiltered by the typed name, the linked organisation and
            // the address, with e-mail filtering on when the lookup found several matches. On OK
            // with a choice, Text is set before PersonID because TextChanged clears the ID; the
            // checkbox is then ticked explicitly.
            SelectPerson formPerson = new SelectPerson();
            formPerson.FilterJmenoOsoby = textBoxPerson.Text;
            formPerson.FilterOrgID = OrgID;
            if (OrgID != "")
            {
                formPerson.OrgName = textBoxOrg.Text;
            }
            formPerson.FilterEmail = comboBoxEmail.Text;
            formPerson.CheckEmail = bMorePeople;
            if (formPerson.ShowDialog() == DialogResult.OK)
            {
                if (formPerson.SelectedOsobaID != "")
                {
                    textBoxPerson.Text = formPerson.SelectedOsobaJmeno;
                    PersonID = formPerson.SelectedOsobaID;
                    checkBoxPerson.Checked = true;
                }
            }
        }

        private void textBoxPerson_KeyDown(object sender, KeyEventArgs e)
        {
            // F4 with no modifier, or Ctrl+Enter, opens the picker; other keys are left alone.
            if ((e.Modifiers == Keys.None && e.KeyCode == Keys.F4) || (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return))
                btnSelectPerson.PerformClick();
        }

        private void btnSelectOrg_Click(object sender, EventArgs e)
        {
            // Same flow as the person picker, mirrored: it is filtered by organisation name, the
            // linked person and the address, and Text is set before OrgID.
            SelectOrg formOrg = new SelectOrg();
            formOrg.FilterNazevOrg = textBoxOrg.Text;
            formOrg.FilterPersonID = PersonID;
            if (PersonID != "")
            {
                formOrg.PersonName = textBoxPerson.Text;
            }
            formOrg.textBoxFilterEmail.Text = comboBoxEmail.Text;
            formOrg.checkBoxEmail.Checked = bMoreOrgs;
            if (formOrg.ShowDialog() == DialogResult.OK)
            {
                if (formOrg.SelectedOrgID != "")
                {
                    textBoxOrg.Text = formOrg.SelectedOrgName;
                    OrgID = formOrg.SelectedOrgID;
                    checkBoxOrg.Checked = true;
                }
            }
        }

        private void textBoxOrg_KeyDown(object sender, KeyEventArgs e)
        {
            // F4 or Ctrl+Enter opens the organisation picker.
            if ((e.Modifiers == Keys.None && e.KeyCode == Keys.F4) || (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return))
                btnSelectOrg.PerformClick();
        }

        private void btnSelectAction_Click(object sender, EventArgs e)
        {
            // Filtered by the typed text and the linked organisation, and given the current
            // ActionID as its preselection; Text is set before ActionID.
            SelectAction formAction = new SelectAction();
            formAction.FilterValue = textBoxAction.Text;
            formAction.FilterOrgID = OrgID;
            if (OrgID != "")
            {
                formAction.OrgName = textBoxOrg.Text;
            }
            formAction.SelectedActionID = ActionID;
            if (formAction.ShowDialog() == DialogResult.OK)
            {
                if (formAction.SelectedActionID != "")
                {
                    textBoxAction.Text = formAction.SelectedActionName;
                    ActionID = formAction.SelectedActionID;
                    checkBoxAction.Checked = true;
                }
            }
        }

        private void textBoxAction_KeyDown(object sender, KeyEventArgs e)
        {
            // F4 or Ctrl+Enter opens the action picker.
            if ((e.Modifiers == Keys.None && e.KeyCode == Keys.F4) || (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return))
                btnSelectAction.PerformClick();
        }

        private void btnSelectDocument_Click(object sender, EventArgs e)
        {
            // Filtered by the typed text and given the current DocumentID; on OK the document code
            // becomes the text, set before DocumentID.
            SelectDocument formDocument = new SelectDocument();
            formDocument.FilterValue = textBoxDocument.Text;
            formDocument.SelectedDocumentID = DocumentID;
            if (formDocument.ShowDialog() == DialogResult.OK)
            {
                if (formDocument.SelectedDocumentID != "")
                {
                    textBoxDocument.Text = formDocument.SelectedDocumentCode;
                    DocumentID = formDocument.SelectedDocumentID;
                    checkBoxDocument.Checked = true;
                }
            }
        }

        private void textBoxDocument_KeyDown(object sender, KeyEventArgs e)
        {
            // F4 or Ctrl+Enter opens the document picker.
            if ((e.Modifiers == Keys.None && e.KeyCode == Keys.F4) || (e.Modifiers == Keys.Control && e.KeyCode == Keys.Return))
                btnSelectDocument.PerformClick();
        }

        private void textBoxPerson_TextChanged(object sender, EventArgs e)
        {
            // Any edit, including one made by code, drops the resolved PersonID, and the checkbox
            // follows whether any text remains. Code that sets both text and ID must set the text
            // first.
            if (PersonID != "") PersonID = "";
            checkBoxPerson.Checked = !(textBoxPerson.Text == "");
        }

        private void textBoxOrg_TextChanged(object sender, EventArgs e)
        {
            // Same rule as the person box: an edit clears OrgID, and the box stays ticked only
            // while text remains.
            if (OrgID != "") OrgID = "";
            checkBoxOrg.Checked = !(textBoxOrg.Text == "");
        }

        private void textBoxAction_TextChanged(object sender, EventArgs e)
        {
            // An edit clears ActionID, and the box stays ticked only while text remains.
            if (ActionID != "") ActionID = "";
            checkBoxAction.Checked = !(textBoxAction.Text == "");
        }

        private void textBoxDocument_TextChanged(object sender, EventArgs e)
        {
            // An edit clears DocumentID, and the box stays ticked only while text remains.
            if (DocumentID != "") DocumentID = "";
            checkBoxDocument.Checked = !(textBoxDocument.Text == "");
        }

        private void textBoxPerson_Enter(object sender, EventArgs e)
        {
            // Stores the focus time that the MouseDown handler compares against, then selects all
            // text.
            EnterPersonTime = DateTime.Now.TimeOfDay.TotalSeconds;
            TextBoxSelectAll(sender);
        }

        private void textBoxOrg_Enter(object sender, EventArgs e)
        {
            // Stores the focus time for the organisation MouseDown handler and selects all.
            EnterOrgTime = DateTime.Now.TimeOfDay.TotalSeconds;
            TextBoxSelectAll(sender);
        }

        private void textBoxAction_Enter(object sender, EventArgs e)
        {
            // Stores the focus time for the action MouseDown handler and selects all.
            EnterActionTime = DateTime.Now.TimeOfDay.TotalSeconds;
            TextBoxSelectAll(sender);
        }

        private void textBoxDocument_Enter(object sender, EventArgs e)
        {
            // Stores the focus time for the document MouseDown handler and selects all.
            EnterDocumentTime = DateTime.Now.TimeOfDay.TotalSeconds;
            TextBoxSelectAll(sender);
        }

        private void textBoxPerson_MouseDown(object sender, MouseEventArgs e)
        {
            // A click that gives focus places the caret after Enter has selected the text, which
            // loses the selection. A mouse-down within 0.1 s of Enter is taken as that click and
            // selects all again; later clicks place the caret normally.
            if (DateTime.Now.TimeOfDay.TotalSeconds - EnterPersonTime < 0.1)
                TextBoxSelectAll(sender);
        }

        private void textBoxOrg_MouseDown(object sender, MouseEventArgs e)
        {
            // Same focus-click reselect as the person box.
            if (DateTime.Now.TimeOfDay.TotalSeconds - EnterOrgTime < 0.1)
                TextBoxSelectAll(sender);
        }

        private void textBoxAction_MouseDown(object sender, MouseEventArgs e)
        {
            // Same focus-click reselect as the person box.
            if (DateTime.Now.TimeOfDay.TotalSeconds - EnterActionTime < 0.1)
                TextBoxSelectAll(sender);
        }

        private void textBoxDocument_MouseDown(object sender, MouseEventArgs e)
        {
            // Same focus-click reselect as the person box.
            if (DateTime.Now.TimeOfDay.TotalSeconds - EnterDocumentTime < 0.1)
                TextBoxSelectAll(sender);
        }

        // v 1.3.20
        private void btnSource_Click(object sender, EventArgs e)
        {
            // Shows the header text, EntryID and HTML body of the single mail in an HTMLView
            // dialog, which is disposed in finally. The button is visible only outside multi mode
            // and with the Ladeni option on.
            HTMLView formHTML = new HTMLView();
            try
            {
                formHTML.Text = "QI Outlook plugin - e-mail source";
                formHTML.Icon = QIOutlookAddIn.Properties.Resources.FormIcon;
                formHTML.richTextBoxText.Text = GetMessageHeaders(oMailItem);
                formHTML.richTextBoxText.Text += "\nEntryID: " + oMailItem.EntryID;
                formHTML.richTextBoxText.Text += "\n" + oMailItem.HTMLBody;

                formHTML.ShowDialog();
            }
            finally
            {
                formHTML.Dispose();
            }
        }

        // v 1.2.51
        private void ResetValues()
        {
            // Clears the address list and all four links before the Shown logic reruns. Emptying
            // the items leaves the combo without a selection, so Shown's index-0 assignment fires
            // SelectedIndexChanged again.
            comboBoxEmail.Items.Clear();
            textBoxAction.Text = "";
            ActionID = "";
            textBoxDocument.Text = "";
            DocumentID = "";
            textBoxOrg.Text = "";
            OrgID = "";
            textBoxPerson.Text = "";
            PersonID = "";
        }

        private void comboBoxEmailType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means Received and any other index means Sent, the reverse of the mapping in
            // comboBoxEmail_SelectedIndexChanged.
            oEmailType = comboBoxEmailType.SelectedIndex == 0 ? ThisAddIn.EmailType.Received : ThisAddIn.EmailType.Sent;
            if (comboBoxEmailType.Focused) // to mitigate repeating the event fired by the code assignment - in other situations when the user changed the value via focused control 
            {
                // The flag blocks re-entry during the rerun and makes InitEmail keep the chosen
                // type. finally clears it even if the rerun throws.
                if (!this.EmailTypeChanging)
                {
                    this.EmailTypeChanging = true;
                    try
                    {
                        ResetValues();

                        // SendEmailToQI_Shown reads neither argument, so nulls are passed.
                        // FirstShowed is false by now, so only the loading part runs.
                        SendEmailToQI_Shown(null, null);
                    }
                    finally
                    {
                        this.EmailTypeChanging = false;
                    }
                }
            }
        }

        private void textBoxPerson_Leave(object sender, EventArgs e)
        {
            // Leaving a ticked box without a resolved ID opens the picker, unless focus moved to
            // the checkbox, which lets the user untick it instead.
            if (PersonID == "" && checkBoxPerson.Checked && (!checkBoxPerson.Focused))
            {
                btnSelectPerson.PerformClick();
            }
        }

        private void textBoxOrg_Leave(object sender, EventArgs e)
        {
            // Same rule as the person box, for the organisation link.
            if (OrgID == "" && checkBoxOrg.Checked && (!checkBoxOrg.Focused))
            {
                btnSelectOrg.PerformClick();
            }
        }

        private void textBoxAction_Leave(object sender, EventArgs e)
        {
            // Also skipped when focus moved to the select button, so that button's own click opens
            // the picker just once.
            if (ActionID == "" && checkBoxAction.Checked && (!checkBoxAction.Focused) && (!btnSelectAction.Focused))
            {
                btnSelectAction.PerformClick();
            }
        }

        private void textBoxDocument_Leave(object sender, EventArgs e)
        {
            // Same as the action box: skipped when focus moved to the checkbox or the select
            // button.
            if (DocumentID == "" && checkBoxDocument.Checked && (!checkBoxDocument.Focused) && (!btnSelectDocument.Focused))
            {
                btnSelectDocument.PerformClick();
            }
        }

        private void btnSelectAttach_Click(object sender, EventArgs e)
        {
            // Reopens attachment selection for the single mail, starting from the current
            // _selectedAttachments. On OK both the display text and the index list are replaced;
            // on cancel both stay.
            SelectAttachments attachmentsSelect = new SelectAttachments(this.oMailItem.Attachments);
            attachmentsSelect.SetAttachmentsList(this._selectedAttachments, this.oMailItem);
            if (attachmentsSelect.ShowDialog() == DialogResult.OK)
            {
                this.textBoxSelectedAttach.Text = attachmentsSelect.SelectedAttachments;
                this._selectedAttachments = attachmentsSelect.GetAttachmentsListStr(false);
            }

        }

        private void checkBoxSaveAttachments_CheckedChanged(object sender, EventArgs e)
        {
            // Re-evaluates the attachment picker and its text box, which depend on this checkbox.
            this.SetButtons();
        }
        
        private void SendEmailToQI_Resize(object sender, EventArgs e)
        {
            // With the Ladeni option on, labelMarkBottom shows the client height, the height
            // computed as in Shown but without the frame, and the frame height, for comparing the
            // layout.
            if (ThisAddIn.oPlugin.Ladeni)
            {
                int labelMarkBottomLocationY = ThisAddIn.GetControlLocInForm(this.labelMarkBottom).Y + labelMarkBottom.Size.Height + labelMarkBottom.Margin.Bottom + panelBottom.Margin.Top + panelBottom.Size.Height + this.Padding.Bottom;
                labelMarkBottom.Text = "CliH: " + ClientSize.Height + ", CliH2: " + labelMarkBottomLocationY.ToString() + ", CliHDif: " + (this.Height - ClientSize.Height);
            }
        }
    }
}
