/*
 * Shows a dialog that settles one duplicate between a QI contact record and one or more Outlook
 * contacts. On load it reads the QI record named by Duplicity.QIID into an unsaved Outlook
 * contact, QIContact, through either the COM proxy or the native EConnectCls calls. It then lists
 * every Outlook contact resolved from Duplicity.PossibleEntryIDs. Picking a row fills the
 * read-only rich text box with a field-by-field comparison and switches the choice to updating
 * that contact. The update button writes the decision, create new or pair with the chosen contact,
 * back into Duplicity and closes with DialogResult.OK, so Duplicity must be set before the form
 * loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Outlook = Microsoft.Office.Interop.Outlook;
using QIKeys;

namespace QIOutlookAddIn
{
    public partial class DuplicityForm : Form
    {
        #region QI Constants
        /// <summary>
        /// QI data set identifier passed to CreateDS in both read paths of LoadQIContactInfo.
        /// </summary>
        const string ID_KontaktyDS = "12498942,10";
        const string ID_EntryID = "16116148,10";
        /// <summary>
        /// The following identifiers name the data set fields that LoadQIContactInfo reads and
        /// copies one by one into QIContact.
        /// </summary>
        const string ID_Pohlavi = "12498949,10";
        const string ID_Jmeno = "12498945,10";
        const string ID_DalsiJmeno = "12498948,10";
        const string ID_Prijmeni = "12498944,10";
        const string ID_TitulPred = "12498946,10";
        const string ID_TitulZa = "12498947,10";
        const string ID_NazevSubjektu = "12498954,10";
        const string ID_Email = "12499271,10";
        const string ID_Email2 = "12499272,10";
        const string ID_Email3 = "12499273,10";
        const string ID_Jine = "12499296,10";
        const string ID_Operator = "12499294,10";
        const string ID_SpolecnostTel = "12499292,10";
        const string ID_FaxJiny = "12499336,10";
        const string ID_FaxDomu = "12499338,10";
        const string ID_FaxZamestnani = "12499340,10";
        const string ID_Domu = "12499363,10";
        const string ID_Domu2 = "12499342,10";
        const string ID_Zamestnani = "12499370,10";
        const string ID_Zamestnani2 = "12499365,10";
        const string ID_Mobilni = "12499372,10";
        const string ID_Funkce = "12499814,10";
        const string ID_Spolecnost = "12499782,10";
        const string ID_Ulice = "12514528,10";
        const string ID_Mesto = "12514529,10";
        const string ID_Okres = "12514530,10";
        const string ID_PSC = "12514531,10";
        const string ID_Stat = "12514532,10";
        #endregion

        /// <summary>
        /// MAPI namespace, obtained once in the constructor and used on load to turn each possible
        /// EntryID into an Outlook contact.
        /// </summary>
        Outlook.NameSpace oNameSpace;

        /// <summary>
        /// Input and output of the dialog: QIID and PossibleEntryIDs are read on load, and Result
        /// and Contact are written by btnUpdate_Click.
        /// </summary>
        public DuplicityEntry Duplicity;
        /// <summary>
        /// Unsaved Outlook contact built from the QI record; it stays null when the connection
        /// fails or the native path finds no row.
        /// </summary>
        public Outlook.ContactItem QIContact;

        /// <summary>
        /// Needs ThisAddIn.oPlugin with its Outlook application already created, because the
        /// namespace is taken from it here.
        /// </summary>
        public DuplicityForm()
        {
            InitializeComponent();

            // The margins keep at least a small corner of the form on the virtual screen before
            // the stored position is trusted.
            const int xmargin = 16, ymargin = 9;
            if (Location == Point.Empty ||
                (Location.X + xmargin) > SystemInformation.VirtualScreen.Width ||
                (Location.Y + ymargin) > SystemInformation.VirtualScreen.Height ||
                Location.X < 0 || Location.Y < 0)
            {
                // Example: with a virtual screen 1920 wide, Location.X = 1910 gives 1910 + 16 =
                // 1926 > 1920, so the form is centred on its parent instead.
                StartPosition = FormStartPosition.CenterParent;
            }

            oNameSpace = ThisAddIn.oPlugin.oOutlook.GetNamespace("MAPI");

            // Tab stops in pixels; AddChangeInfo puts a tab after each property label so the
            // values line up in one column.
            contactChangesInfo.SelectionTabs = new int[] { 100, 200, 300 };
        }

        /// <summary>
        /// Pomocná procedura pro přidání textu do informačního boxu pro změny na kontaktu
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="color">Barva textu</param>
        /// <param name="strikeout">Přeškrtnout text?</param>
        private void AppendText(string text, Color color, bool strikeout = false)
        {
            // Moving the empty selection to the end makes the colour and font set below apply only
            // to the text appended next.
            contactChangesInfo.SelectionStart = contactChangesInfo.TextLength;
            contactChangesInfo.SelectionLength = 0;

            contactChangesInfo.SelectionColor = color;
            if (strikeout)
            {
                // The struck-through font takes the box's font family but the form's font size.
                contactChangesInfo.SelectionFont = new Font(contactChangesInfo.Font.FontFamily, Font.Size, FontStyle.Strikeout);
            }
            contactChangesInfo.AppendText(text);
            // Colour and font are put back after the append so text added later, such as the line
            // break from AddChangeInfo, starts in the default style.
            contactChangesInfo.SelectionColor = contactChangesInfo.ForeColor;
            if (strikeout)
            {
                contactChangesInfo.SelectionFont = new Font(contactChangesInfo.Font.FontFamily, Font.Size);
            }
        }

        /// <summary>
        /// Procedura pro načtení informací z aktuálního kontaktu v QI
        /// </summary>
        private void LoadQIContactInfo()
        {
            string sFilter;
            string dsaAccessType = "dsaViewNonVisible";

            // The QIID is split by QIStrings.LByID and QIStrings.RByID into the two key columns
            // the filter matches, so at most the one record with that key is expected.
            sFilter = $"(\"ic_b\"={QIStrings.LByID(Duplicity.QIID)}) and (\"u_b\"={QIStrings.RByID(Duplicity.QIID)})";

            // Without a QI connection nothing is read and QIContact keeps its previous value.
            if (!ThisAddIn.oPlugin.ConnectQI()) return;

            try
            {
                // Two equivalent read paths: the COM proxy when bComDll is set, otherwise the
                // native handle-based calls; both fill the same QIContact properties.
                if (ThisAddIn.oPlugin.bComDll)
                {
                    EConnectProxy.TEDataSet EConnDataSet = null;

                    // The data set is created outside the inner try, so the finally block below
                    // closes only a set that exists.
                    EConnDataSet = ThisAddIn.oPlugin.EConnCls.CreateDS(ID_KontaktyDS);
                    try
                    {
                        EConnDataSet.SetParam("GETALL", "1");
                        EConnDataSet.SetParam("ACCESSTYPE", dsaAccessType);
                        EConnDataSet.SetParam("FILTER", sFilter);
                        EConnDataSet.SetParam("NOMACROS", "0");

                        EConnDataSet.Open();

                        // A new, unsaved contact item serves only as a container for the QI values
                        // and for its computed FullName and HomeAddress in the comparison.
                        QIContact = ThisAddIn.oPlugin.Application.CreateItem(Outlook.OlItemType.olContactItem);

                        QIContact.FirstName = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Jmeno));
                        QIContact.LastName = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Prijmeni));

                        // The surname is read first because it picks the company source. An empty
                        // surname takes the company name from ID_NazevSubjektu instead of
                        // ID_Spolecnost.
                        if (QIContact.LastName != "")
                            QIContact.CompanyName = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Spolecnost));
                        else
                            QIContact.CompanyName = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_NazevSubjektu));

                        QIContact.MiddleName = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_DalsiJmeno));
                        QIContact.Title = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_TitulPred));
                        QIContact.Suffix = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_TitulZa));
                        QIContact.JobTitle = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Funkce));

                        QIContact.Email1Address = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Email));
                        QIContact.Email2Address = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Email2));
                        QIContact.Email3Address = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Email3));

                        QIContact.OtherTelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Jine));
                        QIContact.PagerNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Operator));
                        QIContact.OtherFaxNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_FaxJiny));
                        QIContact.HomeFaxNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_FaxDomu));
                        QIContact.BusinessFaxNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_FaxZamestnani));
                        QIContact.HomeTelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Domu));
                        QIContact.Home2TelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Domu2));
                        QIContact.BusinessTelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Zamestnani));
                        QIContact.Business2TelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Zamestnani2));
                        QIContact.MobileTelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Mobilni));
                        QIContact.CompanyMainTelephoneNumber = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_SpolecnostTel));

                        QIContact.HomeAddressCity = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Mesto));
                        QIContact.HomeAddressCountry = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Stat));
                        QIContact.HomeAddressPostalCode = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_PSC));
                        QIContact.HomeAddressState = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Okres));
                        QIContact.HomeAddressStreet = QIStrings.IsNull(EConnDataSet.GetFieldValue(ID_Ulice));

                        // Returning here skips the native path; the inner finally closes the data
                        // set and the outer one disconnects from QI.
                        return;
                    }
                    finally
                    {
                        EConnDataSet.Close();
                        EConnDataSet = null;
                    }
                }

                // RC is the status variable handed to every CheckQIError call of the native path.
                int RC = 1;
                IntPtr EConnDS = IntPtr.Zero;

                // CreateDS returns a handle; the native path goes on only when that handle is
                // positive, otherwise QIContact is not created.
                EConnDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(ID_KontaktyDS), ref RC, ThisAddIn.TypHlas.Dlg);
                if (EConnDS.ToInt64() > 0)
                {
                    try
                    {
                        // The parameters mirror the COM path, with CHECKRIGHTS set in addition.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(EConnDS, "GETALL", "1", 1), ref RC);
                        // Every value is passed with its length.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(EConnDS, "ACCESSTYPE", dsaAccessType, dsaAccessType.Length), ref RC);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(EConnDS, "FILTER", sFilter, sFilter.Length), ref RC);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(EConnDS, "CHECKRIGHTS", "1", 1), ref RC);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(EConnDS, "NOMACROS", "0", 1), ref RC);

                        // Fields are read only if DSOpen returns a non-negative value and DSEOF
                        // returns 0, which the code takes as a record being available.
                        if ((ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(EConnDS), ref RC) >= 0) &&
                            (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(EConnDS), ref RC) == 0))
                        {
                            // čtu informace o kontaktu
                            StringBuilder sBuff = new StringBuilder(4000);
                            // After each field read, dRozsah is passed to CheckQIError as its ref
                            // argument and then used as the number of characters taken from sBuff,
                            // so the whole 4000-character buffer is never copied.
                            int dRozsah = 0;

                            // The contact is created only after a row was found, so an empty
                            // result leaves QIContact null.
                            QIContact = ThisAddIn.oPlugin.Application.CreateItem(Outlook.OlItemType.olContactItem);

                            // One buffer is reused for every field; each read overwrites it and
                            // the ToString call keeps only the first dRozsah characters.
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Jmeno, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.FirstName = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Prijmeni, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.LastName = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            // Same rule as the COM path: the surname must be loaded before
                            // CompanyName, because an empty surname switches the source field to
                            // ID_NazevSubjektu.
                            if (QIContact.LastName != "")
                            {
                                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Spolecnost, sBuff, sBuff.Capacity), ref dRozsah);
                                QIContact.CompanyName = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            }
                            else
                            {
                                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_NazevSubjektu, sBuff, sBuff.Capacity), ref dRozsah);
                                QIContact.CompanyName = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            }
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_DalsiJmeno, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.MiddleName = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_TitulPred, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Title = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_TitulZa, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Suffix = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Funkce, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.JobTitle = QIStrings.IsNull(sBuff.ToString(0, dRozsah));

                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Email, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Email1Address = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Email2, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Email2Address = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Email3, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Email3Address = QIStrings.IsNull(sBuff.ToString(0, dRozsah));

                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Jine, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.OtherTelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Operator, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.PagerNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_FaxJiny, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.OtherFaxNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_FaxDomu, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeFaxNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_FaxZamestnani, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.BusinessFaxNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Domu, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeTelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Domu2, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Home2TelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Zamestnani, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.BusinessTelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Zamestnani2, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.Business2TelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Mobilni, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.MobileTelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_SpolecnostTel, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.CompanyMainTelephoneNumber = QIStrings.IsNull(sBuff.ToString(0, dRozsah));

                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Mesto, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeAddressCity = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Stat, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeAddressCountry = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_PSC, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeAddressPostalCode = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Okres, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeAddressState = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(EConnDS, ID_Ulice, sBuff, sBuff.Capacity), ref dRozsah);
                            QIContact.HomeAddressStreet = QIStrings.IsNull(sBuff.ToString(0, dRozsah));
                        }
                    }
                    finally
                    {
                        // Close and destroy run even if a field read throws, so the native data
                        // set handle is released on every path past CreateDS.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(EConnDS), ref RC);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(EConnDS), ref RC);
                        EConnDS = IntPtr.Zero;
                    }
                }
            }
            finally
            {
                // Disconnects on both paths and after exceptions, matching the successful
                // ConnectQI above.
                ThisAddIn.oPlugin.DisconnectQI(false, false, false);
            }

        }

        /// <summary>
        /// Appends one line for a property to the comparison box: label in grey, then either the
        /// unchanged value in black, or the new QI value in orange followed by the current Outlook
        /// value struck through in grey.
        /// </summary>
        private void AddChangeInfo(string propertyName, string currentValue, string newValue, bool showIfNotChanged)
        {
            // Compared before nulls become empty strings, so null against "" counts as changed;
            // the empty-value check below then still hides such a line.
            bool valueChanged = currentValue != newValue;

            if (currentValue == null) currentValue = "";
            if (newValue == null) newValue = "";
            if (valueChanged || showIfNotChanged)
            {
                // A line where both values are empty is never shown, even with showIfNotChanged
                // set.
                if ((currentValue != "") || (newValue != ""))
                {
                    AppendText(propertyName + ": \t", Color.Gray);
                    if (valueChanged)
                    {
                        // Example: current "Brno", new "Praha" gives the label, a tab, "Praha " in
                        // orange and "Brno" struck through.
                        AppendText(newValue + " ", Color.Orange);
                        AppendText(currentValue, Color.Gray, true);
                    }
                    else
                        AppendText(currentValue, Color.Black);

                    // The line break is appended directly; AppendText already restored the default
                    // colour and font.
                    contactChangesInfo.AppendText(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Procedura pro naplnění informačního boxu v kroku 2 Wizardu
        /// </summary>
        /// <param name="contact">Outlook kontakt, který je použit jako základ pro vyhodnocení změn</param>
        private void SetChangesInfo(Outlook.ContactItem contact)
        {
            // Clearing first means each selection shows only the comparison for the newly chosen
            // contact.
            contactChangesInfo.Clear();

            // The first argument is the selected Outlook contact and the second the QI contact, so
            // orange text is always the QI value.
            AddChangeInfo("Celé jméno", contact.FullName, QIContact.FullName, true);
            AddChangeInfo("Společnost", contact.CompanyName, QIContact.CompanyName, true);
            AddChangeInfo("Funkce", contact.JobTitle, QIContact.JobTitle, true);

            AddChangeInfo("Email 1", contact.Email1Address, QIContact.Email1Address, true);
            // Fields passed with false appear only when they differ; those passed with true also
            // appear when equal but non-empty.
            AddChangeInfo("Email 2", contact.Email2Address, QIContact.Email2Address, false);
            AddChangeInfo("Email 3", contact.Email3Address, QIContact.Email3Address, false);

            AddChangeInfo("Mobilní telefon", contact.MobileTelephoneNumber, QIContact.MobileTelephoneNumber, true);
            AddChangeInfo("Telefon (jiný)", contact.OtherTelephoneNumber, QIContact.OtherTelephoneNumber, false);
            AddChangeInfo("Pager", contact.PagerNumber, QIContact.PagerNumber, false);
            AddChangeInfo("Fax (jiný)", contact.OtherFaxNumber, QIContact.OtherFaxNumber, false);
            AddChangeInfo("Fax (domů)", contact.HomeFaxNumber, QIContact.HomeFaxNumber, false);
            AddChangeInfo("Fax (práce)", contact.BusinessFaxNumber, QIContact.BusinessFaxNumber, false);
            AddChangeInfo("Telefon (domů)", contact.HomeTelephoneNumber, QIContact.HomeTelephoneNumber, false);
            AddChangeInfo("Telefon 2 (domů)", contact.Home2TelephoneNumber, QIContact.Home2TelephoneNumber, false);
            AddChangeInfo("Telefon (práce)", contact.BusinessTelephoneNumber, QIContact.BusinessTelephoneNumber, false);
            AddChangeInfo("Telefon 2 (práce)", contact.Business2TelephoneNumber, QIContact.Business2TelephoneNumber, false);
            AddChangeInfo("Telefon (společnost)", contact.CompanyMainTelephoneNumber, QIContact.CompanyMainTelephoneNumber, false);

            // Compares the computed full home address rather than its parts, so a change in any
            // single address field shows as one line.
            AddChangeInfo("Adresa (domů)", contact.HomeAddress, QIContact.HomeAddress, true);
        }

        private void DuplicityForm_Load(object sender, EventArgs e)
        {
            // The QI record is read before the list is filled, so QIContact is ready by the time
            // the user can select a row.
            LoadQIContactInfo();

            // Each EntryID is resolved through the MAPI namespace; the item goes into the row's
            // Tag so selection and the update button can reach it without resolving it again.
            foreach (string entryId in Duplicity.PossibleEntryIDs)
            {
                Outlook.ContactItem contact = oNameSpace.GetItemFromID(entryId);
                // Column order matches the designer: full name, then job title, company and first
                // e-mail address as subitems.
                var item = contactList.Items.Add(contact.FullName);

                item.Tag = contact;
                item.SubItems.Add(contact.JobTitle);
                item.SubItems.Add(contact.CompanyName);
                item.SubItems.Add(contact.Email1Address);
            }
        }

        private void contactList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off there is at most one selected row; the event also fires when
            // the selection is cleared, and that case is ignored here.
            if (contactList.SelectedItems.Count > 0)
            {
                var item = contactList.SelectedItems[0];
                Outlook.ContactItem contact = (Outlook.ContactItem)item.Tag;

                // QIContact stays null when the QI read failed; there is then nothing to compare.
                if (QIContact != null) SetChangesInfo(contact);

                // Selecting a contact switches the choice to updating it, so the user does not
                // have to change the radio button by hand.
                rbUpdateSelected.Checked = true;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Creating a new contact needs no selection; Duplicity.Contact is left untouched in
            // this case.
            if (rbAddNew.Checked)
            {
                Duplicity.Result = DuplicityResolveType.CreateNew;
                this.DialogResult = DialogResult.OK;
                Close();
                return;
            }

            // Pairing needs a selected row; without one a warning is shown and the dialog stays
            // open.
            if (contactList.SelectedItems.Count == 0)
            {
                MessageBox.Show("Není vybrán žádný kontakt pro aktualizaci.", "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The chosen Outlook contact is handed to the caller through Duplicity.Contact
            // together with the PairWithExisting result.
            Duplicity.Result = DuplicityResolveType.PairWithExisting;
            Duplicity.Contact = (Outlook.ContactItem)contactList.SelectedItems[0].Tag;
            // The row's Tag is cleared, so from here on the list no longer holds the contact
            // handed to Duplicity.Contact.
            contactList.SelectedItems[0].Tag = null;

            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
