/*
 * Runs a modal Windows Forms dialog that finds people in the QI database by e-mail, organisation
 * membership and name text, and hands back the chosen person's ID and name. The caller presets
 * filters through the write-only properties before showing the form or calling FindPersonByEmail.
 * The Shown handler restores saved size, column widths and sort, sets the filter check boxes,
 * opens a dataset through OpenDR, and runs a load if any filter text is set. btnLoadQI_Click
 * builds the PARAMS and FILTER strings, reads rows into oOsoby, and SortAndFillItems sorts that
 * list and copies it into the list view in the same order. btnOK_Click maps the selected row back
 * to oOsoby by index, and FormClosed releases the dataset through CloseDR and saves the layout and
 * sort.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Drawing;
using System.Deployment.Application;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;
using EConnectProxy;

namespace QIOutlookAddIn
{
    /// <summary>
    /// Works against the QI data in one of two modes chosen by ThisAddIn.oPlugin.bComDll: through
    /// the DS object when it is set, or through the raw HDS handle of the proxy library otherwise.
    /// Each method branches on the same flag, so in each mode only one of the two fields is ever
    /// open.
    /// </summary>
    public class SelectPerson : Form
    {
        #region Members
        private bool fBatchMode;
        /// <summary>
        /// A zero handle, which is also the default, means no proxy dataset is open. OpenDR treats
        /// a positive value as already open, and CloseDR sets it back to IntPtr.Zero.
        /// </summary>
        private IntPtr HDS;
        /// <summary>
        /// Null means no COM dataset is open. CloseDR sets it back to null after closing and
        /// destroying it.
        /// </summary>
        private TEDataSet DS;
        /// <summary>
        /// Both data paths pass this to CreateDS, and the COM path also passes it to TestRecCount.
        /// </summary>
        private const string OsobyDSID = "8080838,10";
        /// <summary>
        /// These field IDs serve as dataset field names, as SortBy keys in CompareOsoba and in the
        /// column-click map, and they are saved to settings as the sort key. A stored SortBy that
        /// matches none of them reaches the default case in CompareOsoba, which leaves every pair
        /// equal.
        /// </summary>
        private const string OsobyJmenoSTitID = "8080977,10";
        private const string OsobyJmenoID = "8081031,10";
        private const string OsobySidloID = "8080851,10";
        private const string OsobyUliceID = "8080850,10";
        private const string OsobyPSCID = "8080852,10";
        private const string OsobyEmailID = "8116863,10";
        /// <summary>
        /// This pair goes into the membership filter, with the left and right parts of fFilterOrgID
        /// taken by QIStrings.LByID and QIStrings.RByID.
        /// </summary>
        private const string OsobyOrgICID = "8080841,10.ic_b";
        private const string OsobyOrgUID = "8080841,10.u_b";
        /// <summary>
        /// After SortAndFillItems this list is in the same order as the list view rows, so a row's
        /// Index is also its position in this list.
        /// </summary>
        private List<Osoba> oOsoby;                // kolekce vsech osobních objektů
        /// <summary>
        /// Reset to 0 at the start of each load, then increased once for each row read.
        /// </summary>
        private Int32 ItemsCount;                  // celkový počet načtených osob
        /// <summary>
        /// SortBy holds one of the field ID constants. SortDir holds "asc", "desc" or "", where ""
        /// leaves the list unsorted.
        /// </summary>
        private string SortBy;
        private string SortDir;

        // ---
        // podle těchto příznaků se načítají jen údaje, ke kterým má uživatel přístup
        // ---
        private bool OsobyJmenoSTit_isEnabled;
        /// <summary>
        /// Only the COM load path sets these, and it reads them again for every row.
        /// </summary>
        private bool OsobyJmeno_isEnabled;
        private bool OsobySidlo_isEnabled;
        private bool OsobyUlice_isEnabled;
        private bool OsobyPSC_isEnabled;
        #endregion

        #region Properties
        public bool BatchMode
        {
            set
            {
                fBatchMode = value;
            }
        }

        /// <summary>
        /// True when more than one row is listed. If FindPersonByEmail returns false, this tells
        /// the caller whether the search found several matches or none.
        /// </summary>
        public bool MorePeople
        {
            get
            {
                return (lvPersonList.Items.Count > 1);
            }
        }

        /// <summary>
        /// Puts the address into the read-only e-mail box. btnLoadQI_Click then matches that text
        /// exactly against the person's e-mail field.
        /// </summary>
        public string FilterEmail
        {
            set
            {
                textBoxFilterEmail.Text = value;
            }
        }

        /// <summary>
        /// Presets the e-mail check box. The Shown handler keeps it checked only if FilterEmail
        /// supplied a non-empty address.
        /// </summary>
        public bool CheckEmail
        {
            set
            {
                checkBoxEmail.Checked = value;
            }
        }

        /// <summary>
        /// Expects an "ic,u" pair. An empty value is stored as "0,0", which SetButtons treats as no
        /// organisation, so the membership check box is disabled and unchecked.
        /// </summary>
        public string FilterOrgID
        {
            set
            {
                fFilterOrgID = value;
                if (fFilterOrgID == "")
                    fFilterOrgID = "0,0";
            }
        }

        /// <summary>
        /// Display only, in a read-only box. A non-empty name makes Shown pre-check the membership
        /// filter, but the query itself uses fFilterOrgID.
        /// </summary>
        public string OrgName
        {
            set
            {
                textBoxOrgName.Text = value;
            }
        }

        /// <summary>
        /// Setting the text raises TextChanged, and that handler checks checkBoxJmeno.
        /// </summary>
        public string FilterJmenoOsoby
        {
            set
            {
                textBoxFilterJmeno.Text = value;
            }
        }

        /// <summary>
        /// Holds an "ic,u" pair taken from the dataset row. It stays "" until a row is chosen.
        /// </summary>
        public string SelectedOsobaID
        {
            get
            {
                return fSelectedOsobaID;
            }
        }

        public string SelectedOsobaJmeno
        {
            get
            {
                return fSelectedOsobaJmeno;
            }
        }

        /// <summary>
        /// Starts as "", so if FilterOrgID is never set, SetButtons disables the membership filter.
        /// </summary>
        private string fFilterOrgID = "";
        private string fSelectedOsobaID = "";
        private string fSelectedOsobaJmeno = "";
        #endregion

        #region Construction
        /// <summary>
        /// InitializeComponent binds Location to the saved setting. The screen check below
        /// therefore tests the saved position, and falls back to centring over the parent when that
        /// position is unset or off the virtual screen.
        /// </summary>
        public SelectPerson()
        {
            InitializeComponent();

            // -------------------------------
            // pokud uložená pozice formu chybí nebo je mimo obrazovku, vycentruju ho
            // -------------------------------
            if (this.Location == System.Drawing.Point.Empty || this.Location.X > SystemInformation.VirtualScreen.Width || this.Location.Y > SystemInformation.VirtualScreen.Height || this.Location.X < 0 || this.Location.Y < 0)
                this.StartPosition = FormStartPosition.CenterParent;

            // -------------------------------
            // vytvoření vnitřní kolekce osob
            // -------------------------------
            oOsoby = new List<Osoba>();

            // -------------------------------
            // výchozí řazení
            // -------------------------------
            SortBy = OsobyJmenoID;
            // Default sort is ascending by name. Shown replaces it with the saved sort when one
            // exists.
            SortDir = "asc";

            // -------------------------------
            // příprava vizuálních prvků
            // -------------------------------
            labelItemsCount.Text = "";
        }
        /// <summary>
        /// Runs the Shown handler directly to open the dataset, which may already load rows if any
        /// filter text is set. It then forces an e-mail-only filter and loads again, which clears
        /// and replaces those rows. It returns true only when exactly one person matches, and only
        /// in that case does it fill the selection fields.
        /// </summary>
        public bool FindPersonByEmail()
        {
            bool Result = false;
            try
            {
                // -------------------------------
                // vytvořím instanci DR a naplním ji daty
                // -------------------------------
                SelectPerson_Shown(this, null);

                // -------------------------------
                // hledání osoby podle e-mailu
                // -------------------------------
                this.checkBoxJeClenemOrg.Checked = false;
                this.checkBoxEmail.Checked = true;
                this.checkBoxJmeno.Checked = false;
                this.btnLoadQI_Click(this.btnLoadQI, null);
                // With a single row, Items[0].Index is 0, so the person is oOsoby[0].
                if (this.lvPersonList.Items.Count == 1)
                {
                    fSelectedOsobaID = this.oOsoby[this.lvPersonList.Items[0].Index].ID;
                    fSelectedOsobaJmeno = this.oOsoby[this.lvPersonList.Items[0].Index].Jmeno;
                    Result = true;
                }
            }
            catch (Exception Exc)
            {
                // Any exception is reported here and the result stays false. CloseDR below still
                // runs.
                ThisAddIn.DoException(Exc);
            }
            // The form may never be shown, so what this opened is released here; Shown opens it
            // again.
            CloseDR();
            return Result;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Connects through ConnectQI on every call, then reuses an open dataset or creates one
        /// with the same four parameters on either path. A false result closes the form, and the
        /// FormClosed handler then runs CloseDR. btnLoadQI_Click relies on DS or HDS being ready
        /// after a true result.
        /// </summary>
        private bool OpenDR()
        {
            bool Result = false;

            // -------------------------------
            // připojení k DB - každý DR otevírám samostatný
            // -------------------------------
            if (ThisAddIn.oPlugin.ConnectQI())
            {
                // A positive HDS means the proxy dataset is already open and is reused. In COM
                // mode HDS is never set, and an existing DS is reused the same way.
                Result = (HDS.ToInt64() > 0);
                if (!Result)
                {
                    // -------------------------------
                    // DR ještě není vytvořen - vytvořím ho a nastavím parametry
                    // -------------------------------
                    string AccessType = "dsaViewNonVisible";
                    // Formatted with the invariant culture and milliseconds, so the separators do
                    // not depend on the user's locale. It is passed as TIMEWHERE.
                    string TimeStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    if (ThisAddIn.oPlugin.bComDll)
                    {
                        // -------------------------------
                        // přes COM knihovnu
                        // -------------------------------
                        if (this.DS == null)
                        {
                            this.DS = ThisAddIn.oPlugin.EConnCls.CreateDS(OsobyDSID);
                            DS.SetParam("GETALL", "1");
                            DS.SetParam("ACCESSTYPE", AccessType);
                            DS.SetParam("TIMEWHERE", TimeStamp);
                            DS.SetParam("CHECKRIGHTS", "1");
                        }
                        // A DS already there is kept, as a positive HDS is.
                        Result = (this.DS != null);
                    }
                    else
                    {
                        // -------------------------------
                        // přes proxy knihovnu
                        // -------------------------------
                        Int32 Res = 1;
                        // The length argument of DSSetParam is the character count of the value,
                        // for example 1 for "1" and TimeStamp.Length for the timestamp.
                        this.HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(OsobyDSID), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "GETALL", "1", 1), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "ACCESSTYPE", AccessType, AccessType.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "TIMEWHERE", TimeStamp, TimeStamp.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "CHECKRIGHTS", "1", 1), ref Res, ThisAddIn.TypHlas.Dlg);
                        // Success here depends only on the handle. Outcomes that CheckQIError
                        // reports for the parameter calls do not change this result.
                        Result = (this.HDS.ToInt64() > 0);
                    }

                }
            }

            // -------------------------------
            // otevření DR selhalo - zavřu formulář
            // -------------------------------
            if (!Result)
                this.Close();

            return Result;
        }

        /// <summary>
        /// Closes and then destroys whichever dataset is open, and resets the field so the next
        /// OpenDR creates a new one. DisconnectQI runs even when nothing was open, which pairs it
        /// with the ConnectQI call in OpenDR. FindPersonByEmail and FormClosed both call it.
        /// </summary>
        private void CloseDR()
        {
            Int32 Res = 1;

            // -------------------------------
            // ukončení práce s DB
            // -------------------------------
            if (ThisAddIn.oPlugin.bComDll)
            {
                if (this.DS != null)
                {
                    this.DS.Close();
                    this.DS.DestroyDS();
                    this.DS = null;
                }
            }
            else
            {
                if (this.HDS.ToInt64() > 0)
                {
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                    this.HDS = IntPtr.Zero;
                }
            }

            // -------------------------------
            // odpojení od QI
            // -------------------------------
            ThisAddIn.oPlugin.DisconnectQI(false, false, false);
        }

        /// <summary>
        /// Double-click and Enter in the list go through the OK button's click, so they follow the
        /// same path as pressing OK.
        /// </summary>
        private void PerformSelectPerson()
        {
            this.btnOK.PerformClick();
        }

        /// <summary>
        /// Sorts oOsoby and rebuilds every list view row from it, then marks the sort column and
        /// shows the count. Each load and each column click calls it, and it never queries the
        /// database.
        /// </summary>
        private void SortAndFillItems()
        {
            Osoba TmpOsoba;

            // -------------------------------
            // seřaďím podle SortBy
            // -------------------------------
            this.oOsoby.Sort(this.CompareOsoba);

            // -------------------------------
            // zrušení virtualMode - aby se naplnily items
            // -------------------------------
            this.lvPersonList.VirtualMode = false;

            // -------------------------------
            // naplnění listView
            // -------------------------------
            this.lvPersonList.BeginUpdate();
            this.lvPersonList.Items.Clear();
            // Turning off the list view's own sorting keeps its rows in oOsoby order, which
            // btnOK_Click relies on to map a selected row back to a person.
            this.lvPersonList.Sorting = SortOrder.None;
            for (int i = 0; i < this.oOsoby.Count; i++)
            {
                // Column order is name, town, street, zip, then name with title, matching columns
                // 0 to 4 in the arrow check below and in lvPersonList_ColumnClick.
                this.lvPersonList.Items.Add(this.oOsoby[i].Jmeno);
                TmpOsoba = this.oOsoby[i];
                this.lvPersonList.Items[this.lvPersonList.Items.Count - 1].SubItems.Add(TmpOsoba.Sidlo);
                this.lvPersonList.Items[this.lvPersonList.Items.Count - 1].SubItems.Add(TmpOsoba.Ulice);
                this.lvPersonList.Items[this.lvPersonList.Items.Count - 1].SubItems.Add(TmpOsoba.PSC);
                this.lvPersonList.Items[this.lvPersonList.Items.Count - 1].SubItems.Add(TmpOsoba.JmenoSTit);
            }

            // -------------------------------
            // označení řadícího sloupce
            // -------------------------------
            string ArrowSortType;
            // "desc" gives ▼, "" gives no arrow, and any other value, including "asc", gives ▲.
            ArrowSortType = (SortDir == "desc" ? "▼" : (SortDir == "" ? "" : "▲"));
            for (int i = 0; i < this.lvPersonList.Columns.Count; i++)
            {
                // Removes an earlier marker, two characters counting its leading space, so
                // repeated sorts never stack arrows on a header.
                if (this.lvPersonList.Columns[i].Text.EndsWith(" ▲") || this.lvPersonList.Columns[i].Text.EndsWith(" ▼"))
                    this.lvPersonList.Columns[i].Text = this.lvPersonList.Columns[i].Text.Substring(0, this.lvPersonList.Columns[i].Text.Length - 2);

                // With SortDir "" no column gets a marker, even though SortBy still holds a field.
                if (ArrowSortType != "" && ((i == 0 && SortBy == OsobyJmenoID) || (i == 1 && SortBy == OsobySidloID) || (i == 2 && SortBy == OsobyUliceID) || (i == 3 && SortBy == OsobyPSCID) || (i == 4 && SortBy == OsobyJmenoSTitID)))
                {
                    this.lvPersonList.Columns[i].Text = this.lvPersonList.Columns[i].Text + " " + ArrowSortType;
                }
            }

            // -------------------------------
            // ukončení aktualizace a zobrazení počtu položek
            // -------------------------------
            this.lvPersonList.EndUpdate();
            // The count label and its caption stay hidden while the list is empty.
            this.labelItemsCount.Text = this.lvPersonList.Items.Count.ToString();
            this.labelItemsCount.Visible = this.lvPersonList.Items.Count > 0;
            this.labItemsCount.Visible = this.lvPersonList.Items.Count > 0;
        }

        /// <summary>
        /// Compares by the field in SortBy and reverses the result for "desc". With SortDir ""
        /// every pair compares equal. List.Sort is not a stable sort, so rows with equal keys are
        /// not guaranteed to keep their load order.
        /// </summary>
        private Int32 CompareOsoba(Osoba a, Osoba b)
        {
            int Result = 0;

            // -------------------------------
            // porovnání podle SortBy a SortDir
            // -------------------------------
            if (SortDir != "")
            {
                switch (this.SortBy)
                {
                    case OsobyJmenoID:
                        Result = a.Jmeno.CompareTo(b.Jmeno);
                        break;
                    case OsobySidloID:
                        Result = a.Sidlo.CompareTo(b.Sidlo);
                        break;
                    case OsobyUliceID:
                        Result = a.Ulice.CompareTo(b.Ulice);
                        break;
                    case OsobyPSCID:
                        Result = a.PSC.CompareTo(b.PSC);
                        break;
                    case OsobyJmenoSTitID:
                        Result = a.JmenoSTit.CompareTo(b.JmenoSTit);
                        break;
                    default:
                        Result = 0;
                        break;
                }
                // For example, comparing "A" with "B" gives a negative value, which is ascending.
                // For "desc" it is negated to positive, so "B" is placed first.
                Result = (SortDir == "desc" ? -Result : Result);
            }
            return Result;
        }

        /// <summary>
        /// The membership check box is enabled only for a real organisation ID, that is, neither ""
        /// nor "0,0". Unchecking it when disabled means btnLoadQI_Click never builds a membership
        /// filter from a placeholder ID.
        /// </summary>
        private void SetButtons()
        {
            checkBoxJeClenemOrg.Enabled = (this.fFilterOrgID != "" && this.fFilterOrgID != "0,0");
            if (!checkBoxJeClenemOrg.Enabled)
                checkBoxJeClenemOrg.Checked = false;
        }
        #endregion

        #region EventHandlers
        /// <summary>
        /// With no selection the stored ID keeps its earlier value, which is "" unless something
        /// set it before. FormClosing then cancels the close if it is still "".
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.lvPersonList.SelectedItems.Count == 1)
            {
                fSelectedOsobaID = this.oOsoby[this.lvPersonList.SelectedItems[0].Index].ID;
                fSelectedOsobaJmeno = this.oOsoby[this.lvPersonList.SelectedItems[0].Index].Jmeno;
            }
            // Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Restores the saved layout and sort, with failures in that step ignored so they never
        /// stop the dialog. It then derives the check boxes from the preset texts, clears the list,
        /// opens the dataset, and loads only if some filter text is present.
        /// </summary>
        private void SelectPerson_Shown(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.FormIcon;
            // -------------------------------
            // formát listView - sirky sloupců z nastavení
            // -------------------------------
            try
            {
                // Size.Empty means no size has been saved yet, so the designer size is kept.
                if (Properties.Settings.Default.SelectPersonFormSize != Size.Empty)
                    this.Size = Properties.Settings.Default.SelectPersonFormSize;
                this.lvPersonList.Columns[0].Width = Properties.Settings.Default.SelectPersonchNameWidth;
                this.lvPersonList.Columns[1].Width = Properties.Settings.Default.SelectPersonchTownWidth;
                this.lvPersonList.Columns[2].Width = Properties.Settings.Default.SelectPersonchStreetWidth;
                this.lvPersonList.Columns[3].Width = Properties.Settings.Default.SelectPersonchZipWidth;
                this.lvPersonList.Columns[4].Width = Properties.Settings.Default.SelectPersonchName2Width;

                // ------------------------------- 
                // očividně je v nastavení SortBy a SortDir defaultně ""
                // ------------------------------- 
                if (Properties.Settings.Default.SelectPersonSortBy != "")
                {
                    // When the saved SortBy is empty, the constructor's ascending sort by name
                    // stays in effect.
                    SortBy = Properties.Settings.Default.SelectPersonSortBy;
                    SortDir = Properties.Settings.Default.SelectPersonSortDir;
                }
                SetButtons();
            }
            catch
            {
            }
            // -------------------------------
            // příprava formuláře podle toho zda był zadán parametr na vstupu
            // -------------------------------
            // The e-mail filter stays as the caller set it (CheckEmail), given an address.
            this.checkBoxEmail.Checked = this.checkBoxEmail.Checked && this.textBoxFilterEmail.Text != "";
            // The membership filter starts checked only when the e-mail filter is off, so e-mail
            // and organisation never start out combined.
            this.checkBoxJeClenemOrg.Checked = !this.checkBoxEmail.Checked && (this.textBoxOrgName.Text != "");
            // Follows the name text: checked when a name was preset and unchecked when it was not.
            this.checkBoxJmeno.Checked = this.textBoxFilterJmeno.Text != "";

            // -------------------------------
            // příprava listu pro osoby 
            // -------------------------------
            this.oOsoby.Clear();
            // Empties any rows left from an earlier showing of this instance before the dataset is
            // opened.
            this.SortAndFillItems();
            SetButtons();
            // Repaints the cleared form before OpenDR connects to QI.
            this.Update();

            // -------------------------------
            // vytvořím instanci DR a naplním ji daty
            // -------------------------------
            if (OpenDR())
            {
                // -------------------------------
                // load dat do listView pokud je zadáno filtrování osob
                // -------------------------------
                if (this.textBoxFilterJmeno.Text != "" || this.textBoxFilterEmail.Text != "" || this.textBoxOrgName.Text != "")
                    this.btnLoadQI.PerformClick();
            }

            // -------------------------------
            // fokus na filtr podle jména
            // -------------------------------
            this.ActiveControl = textBoxFilterJmeno;
        }

        /// <summary>
        /// Releases the dataset first, then saves size, column widths and sort. Save also writes
        /// the Location setting, which the binding set up in InitializeComponent keeps current.
        /// </summary>
        private void SelectPerson_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // -------------------------------
                // odpojení od QI
                // -------------------------------
                CloseDR();

                // -------------------------------
                // uložení velikosti formu, šířek sloupců a řazení do nastavení
                // -------------------------------
                Properties.Settings.Default.SelectPersonFormSize = this.Size;
                Properties.Settings.Default.SelectPersonchNameWidth = this.lvPersonList.Columns[0].Width;
                Properties.Settings.Default.SelectPersonchTownWidth = this.lvPersonList.Columns[1].Width;
                Properties.Settings.Default.SelectPersonchStreetWidth = this.lvPersonList.Columns[2].Width;
                Properties.Settings.Default.SelectPersonchZipWidth = this.lvPersonList.Columns[3].Width;
                Properties.Settings.Default.SelectPersonchName2Width = this.lvPersonList.Columns[4].Width;
                Properties.Settings.Default.SelectPersonSortBy = SortBy;
                Properties.Settings.Default.SelectPersonSortDir = SortDir;
                Properties.Settings.Default.Save();
                this.lvPersonList.Items.Clear();
            }
            catch (Exception Exc)
            {
                ThisAddIn.DoException(Exc);
            }
        }

        private void lvPersonList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PerformSelectPerson();
        }

        /// <summary>
        /// Only a bare Enter selects. Enter with Shift, Ctrl or Alt is ignored here.
        /// </summary>
        private void lvPersonList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Return)
                PerformSelectPerson();
        }

        /// <summary>
        /// načtení dat z DB
        /// </summary>
        private void btnLoadQI_Click(object sender, EventArgs e)
        {
            // Each length variable starts at 1, and a DSGetFieldValue call updates it through its
            // ref argument. The code then keeps only that many characters of the buffer as the
            // field value.
            Int32 Res = 1;
            string FilterStr = "";
            string ParamsStr;
            Int32 ICLen = 1;
            Int32 ULen = 1;
            Int32 JmenoSTitLen = 1;
            Int32 JmenoLen = 1;
            Int32 SidloLen = 1;
            Int32 UliceLen = 1;
            Int32 PSCLen = 1;

            // Buffers are reused for every row, with capacity 20 for the ID parts and 200 for
            // text. Cutting each value to its reported length stops text left over from a longer
            // earlier row from leaking into a shorter one.
            StringBuilder FieldValueIC = new StringBuilder(20);
            StringBuilder FieldValueU = new StringBuilder(20);
            StringBuilder FieldValueJmenoSTit = new StringBuilder(200);
            StringBuilder FieldValueJmeno = new StringBuilder(200);
            StringBuilder FieldValueSidlo = new StringBuilder(200);
            StringBuilder FieldValueUlice = new StringBuilder(200);
            StringBuilder FieldValuePSC = new StringBuilder(200);

            try
            {
                // -------------------------------
                // kontrola připojení k QI
                // -------------------------------
                if (!ThisAddIn.oPlugin.QIConnected)
                {
                    // Nothing is queried and the list is left as it was.
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // -------------------------------
                    // filtr na organizaci, jejímž členem je osoba
                    // -------------------------------
                    ParamsStr = string.Format("8081052,10={0}\n", (checkBoxJeClenemOrg.Checked ? "1" : "0"));
                    // ParamsStr always carries one line per flag, "id=1" or "id=0". For example,
                    // with membership on and e-mail off it becomes "8081052,10=1\n8116861,10=0\n".
                    // Each filter clause in FilterStr is joined to the earlier ones with " and ".
                    if (checkBoxJeClenemOrg.Checked)
                        FilterStr += (FilterStr != "" ? " and " : "") + "(\"" + OsobyOrgICID + "\" = " + QIStrings.LByID(fFilterOrgID) + " and \"" + OsobyOrgUID + "\" = " + QIStrings.RByID(fFilterOrgID) + ")";

                    // -------------------------------
                    // filtr Osoby Email
                    // -------------------------------
                    ParamsStr += string.Format("8116861,10={0}\n", (checkBoxEmail.Checked ? "1" : "0"));
                    // The address is passed through QIStrings.DoubleApostrophe before it is placed
                    // in single quotes, and it must match exactly. The name clause that follows
                    // wraps its text in % on both sides, so a like match finds it anywhere within
                    // the name with title.
                    if (checkBoxEmail.Checked)
                        FilterStr += (FilterStr != "" ? " and " : "") + "(\"" + OsobyEmailID + "\" = '" + QIStrings.DoubleApostrophe(textBoxFilterEmail.Text) + "')";

                    // -------------------------------
                    // filtr osoby jako fulltext
                    // -------------------------------
                    if (checkBoxJmeno.Checked && this.textBoxFilterJmeno.Text != "")
                        FilterStr += (FilterStr != "" ? " and " : "") + "\"" + OsobyJmenoSTitID + "\" like '%" + QIStrings.CheckFilterStr(this.textBoxFilterJmeno.Text) + "%'";

                    // With no filter at all a warning is shown and the list stays unchanged, so an
                    // unfiltered query is never run.
                    if (FilterStr != "")
                    {
                        // -------------------------------
                        // řádky uložím do vnitřní tabulky, protože je nemohu brát z listView
                        // -------------------------------
                        this.oOsoby.Clear();
                        // Both counters are cleared here, so a load that finds too many rows or
                        // fails to open ends with an empty list once SortAndFillItems runs.
                        this.ItemsCount = 0;
                        Osoba NewOsoba;
                        // COM path: closes an active dataset so the new PARAMS and FILTER take
                        // effect on Open, checks the row count through TestRecCount, then reads
                        // row by row until EOF.
                        if (ThisAddIn.oPlugin.bComDll)
                        {
                            // -------------------------------
                            // nejdřív ověřím počet řádků (max. do 500 ř.)
                            // -------------------------------
                            if (this.DS.Active())
                                this.DS.Close();
                            DS.SetParam("PARAMS", ParamsStr);
                            DS.SetParam("FILTER", FilterStr);
                            if (!ThisAddIn.oPlugin.TestRecCount(DS, OsobyDSID, FilterStr, HDS))
                            {
                                // The rows stay cleared, so the list becomes empty and its count
                                // label is hidden.
                                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                DS.Open();
                                while (!DS.EOF())
                                {
                                    ItemsCount++;
                                    // A field is read only when its access type is 1. Otherwise
                                    // the person gets "" for that field.
                                    this.OsobyJmenoSTit_isEnabled = DS.GetFieldAccessType(OsobyJmenoSTitID) == 1;
                                    this.OsobyJmeno_isEnabled = DS.GetFieldAccessType(OsobyJmenoID) == 1;
                                    this.OsobySidlo_isEnabled = DS.GetFieldAccessType(OsobySidloID) == 1;
                                    this.OsobyUlice_isEnabled = DS.GetFieldAccessType(OsobyUliceID) == 1;
                                    this.OsobyPSC_isEnabled = DS.GetFieldAccessType(OsobyPSCID) == 1;

                                    NewOsoba = new Osoba();
                                    // The ID uses the same "ic,u" form that FilterOrgID expects.
                                    NewOsoba.ID = string.Format("{0},{1}", DS.GetFieldValue("ic"), DS.GetFieldValue("u"));
                                    NewOsoba.JmenoSTit = (OsobyJmenoSTit_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OsobyJmenoSTitID)) : "");
                                    NewOsoba.Jmeno = (OsobyJmeno_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OsobyJmenoID)) : "");
                                    NewOsoba.Sidlo = (OsobySidlo_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OsobySidloID)) : "");
                                    NewOsoba.Ulice = (OsobyUlice_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OsobyUliceID)) : "");
                                    NewOsoba.PSC = (OsobyPSC_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OsobyPSCID)) : "");
                                    this.oOsoby.Add(NewOsoba);
                                    DS.Next();
                                }
                            }
                        }
                        else
                        {
                            // -------------------------------
                            // rovnou načtu z DB - ale max. do 500 řádků
                            // -------------------------------
                            if (EConnectCls.DSActive(this.HDS) == 1)
                            {
                                // Closing before the parameters are set means DSOpen runs with the
                                // new filter.
                                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                            }
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "PARAMS", ParamsStr, ParamsStr.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                            // Open is attempted only when setting the filter gives a non-negative
                            // result from CheckQIError.
                            if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(this.HDS, "FILTER", FilterStr, FilterStr.Length), ref Res, ThisAddIn.TypHlas.Dlg) >= 0)
                            {
                                //Loads generic DS component with data according to the paratemers provided.
                                if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg) >= 0)
                                {
                                    // The limit is checked after DSOpen. With more than 500
                                    // records the rows stay cleared and none are read.
                                    if (EConnectCls.DSRecordCount(this.HDS) > 500)
                                    {
                                        MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    else
                                    {

                                        //Checks whether end-of-file has been reached
                                        while (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg) == 0)
                                        {
                                            // The loop runs while DSEOF, passed through
                                            // CheckQIError, returns 0.
                                            ItemsCount++;
                                            //Gets the value of the named field for the current record in a Generic Dataset
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, "ic", FieldValueIC, FieldValueIC.Capacity), ref ICLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, "u", FieldValueU, FieldValueU.Capacity), ref ULen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, OsobyJmenoSTitID, FieldValueJmenoSTit, FieldValueJmenoSTit.Capacity), ref JmenoSTitLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, OsobyJmenoID, FieldValueJmeno, FieldValueJmeno.Capacity), ref JmenoLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, OsobySidloID, FieldValueSidlo, FieldValueSidlo.Capacity), ref SidloLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, OsobyUliceID, FieldValueUlice, FieldValueUlice.Capacity), ref UliceLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(this.HDS, OsobyPSCID, FieldValuePSC, FieldValuePSC.Capacity), ref PSCLen, ThisAddIn.TypHlas.Dlg);
                                            NewOsoba = new Osoba();
                                            NewOsoba.ID = FieldValueIC.ToString(0, ICLen) + "," + FieldValueU.ToString(0, ULen);
                                            NewOsoba.Jmeno = FieldValueJmeno.ToString(0, JmenoLen);
                                            NewOsoba.JmenoSTit = FieldValueJmenoSTit.ToString(0, JmenoSTitLen);
                                            NewOsoba.Sidlo = FieldValueSidlo.ToString(0, SidloLen);
                                            NewOsoba.Ulice = FieldValueUlice.ToString(0, UliceLen);
                                            NewOsoba.PSC = FieldValuePSC.ToString(0, PSCLen);
                                            this.oOsoby.Add(NewOsoba);
                                            // Moves to the next record. Without this call DSEOF
                                            // would keep returning the same answer and the loop
                                            // would not end.
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(this.HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                                        }
                                    }
                                }
                                else
                                    ThisAddIn.oPlugin.AddStringToLog(string.Format("SelectPerson, Open failed, Res: {0}", Res));
                            }
                        }
                        // -------------------------------
                        // vyplnění listView a sortování
                        // -------------------------------
                        SortAndFillItems();
                    }
                    else
                    {
                        // Shown when no filter check box adds a clause, including a checked name
                        // filter with empty text.
                        MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception Exc)
            {
                // Any exception is reported here. Rows already added to oOsoby stay, but the list
                // view is not refreshed.
                ThisAddIn.DoException(Exc);
            }
        }

        /// <summary>
        /// While the list has focus, Enter means OK. Leaving the list hands Enter back to the load
        /// button, so Enter in a filter box runs a search.
        /// </summary>
        private void lvPersonList_Enter(object sender, EventArgs e)
        {
            // -------------------------------
            // aktivuju ENTER
            // -------------------------------
            this.AcceptButton = this.btnOK;
        }

        private void lvPersonList_Leave(object sender, EventArgs e)
        {
            // -------------------------------
            // vypnu ENTER
            // -------------------------------
            this.AcceptButton = this.btnLoadQI;
        }

        /// <summary>
        /// Clicking the current sort column cycles asc to desc, then desc to unsorted, then
        /// unsorted back to asc. Clicking a different column starts at asc. For example, two clicks
        /// on Town after a name sort leave SortDir "desc". Only the rows already loaded are
        /// re-sorted.
        /// </summary>
        private void lvPersonList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sender is ListView && sender == this.lvPersonList)
            {
                string NewSortBy;
                var TmpColumnHeader = this.lvPersonList.Columns[e.Column];
                switch (TmpColumnHeader.Index)
                {
                    case 0:
                        NewSortBy = OsobyJmenoID;
                        break;
                    case 1:
                        NewSortBy = OsobySidloID;
                        break;
                    case 2:
                        NewSortBy = OsobyUliceID;
                        break;
                    case 3:
                        NewSortBy = OsobyPSCID;
                        break;
                    case 4:
                        NewSortBy = OsobyJmenoSTitID;
                        break;
                    default:
                        NewSortBy = OsobyJmenoID;
                        break;
                }
                if (NewSortBy == SortBy)
                {
                    SortDir = (SortDir == "desc" ? "" : (SortDir == "asc" ? "desc" : "asc"));
                }
                else
                {
                    SortBy = NewSortBy;
                    SortDir = "asc";
                }
                this.SortAndFillItems();
            }
        }

        /// <summary>
        /// Runs only in virtual mode, which SortAndFillItems turns off. It fills column 0 from
        /// JmenoSTit, pads sub-items with "" up to the column count, then fills them by index. For
        /// an index beyond oOsoby the item is left as it is.
        /// </summary>
        private void lvPersonList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // -------------------------------
            // nevyužíváno
            // -------------------------------
            if (e.ItemIndex < this.oOsoby.Count)
            {
                if (e.Item == null)
                {
                    e.Item = new ListViewItem(this.oOsoby[e.ItemIndex].JmenoSTit);
                    for (int i = 1; i < this.lvPersonList.Columns.Count; i++)
                    {
                        e.Item.SubItems.Add("");
                    }
                }
                else
                    e.Item.Text = this.oOsoby[e.ItemIndex].JmenoSTit;

                for (int i = 1; i < this.lvPersonList.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            e.Item.SubItems[i].Text = this.oOsoby[e.ItemIndex].Sidlo;
                            break;
                        case 2:
                            e.Item.SubItems[i].Text = this.oOsoby[e.ItemIndex].Ulice;
                            break;
                        case 3:
                            e.Item.SubItems[i].Text = this.oOsoby[e.ItemIndex].PSC;
                            break;
                        case 4:
                            e.Item.SubItems[i].Text = this.oOsoby[e.ItemIndex].JmenoSTit;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Typing a name checks the name filter, but clearing the text does not uncheck it.
        /// btnLoadQI_Click skips an empty name anyway.
        /// </summary>
        private void textBoxFilterJmeno_TextChanged(object sender, EventArgs e)
        {
            if (this.textBoxFilterJmeno.Text != "" && !this.checkBoxJmeno.Checked)
                this.checkBoxJmeno.Checked = true;
        }

        /// <summary>
        /// Stops an OK close when no person was chosen, keeping the dialog open with a message.
        /// Closes with any other DialogResult, such as Cancel, pass through.
        /// </summary>
        private void SelectPerson_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK && this.fSelectedOsobaID == "")
            {
                e.Cancel = true;
                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelectionExpected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTipQI;
        private System.Windows.Forms.Panel panelZaklad;
        private System.Windows.Forms.Panel panelFiltr;
        private System.Windows.Forms.Button btnLoadQI;
        private System.Windows.Forms.CheckBox checkBoxJmeno;
        private System.Windows.Forms.CheckBox checkBoxJeClenemOrg;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView lvPersonList;
        private System.Windows.Forms.ColumnHeader chTown;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.Label labFilterBy;
        private System.Windows.Forms.Label labelItemsCount;
        private System.Windows.Forms.Label labItemsCount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.ColumnHeader chStreet;
        private System.Windows.Forms.ColumnHeader chZip;
        private System.Windows.Forms.ColumnHeader chName2;
        private System.Windows.Forms.TextBox textBoxFilterJmeno;
        private System.Windows.Forms.TextBox textBoxOrgName;
        private System.Windows.Forms.TextBox textBoxFilterEmail;
        private System.Windows.Forms.CheckBox checkBoxEmail;

        /// <summary>
        /// The components container owns the tooltip, so disposing it releases the tooltip with the
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three filter check boxes start checked, and the Shown handler sets each of them
        /// again. The e-mail and organisation boxes are read-only, so only the FilterEmail and
        /// OrgName properties fill them. The load button is the initial AcceptButton, and Location
        /// is bound two-way to the saved setting.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPerson));
            this.toolTipQI = new System.Windows.Forms.ToolTip(this.components);
            this.panelZaklad = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lvPersonList = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chTown = new System.Windows.Forms.ColumnHeader();
            this.chStreet = new System.Windows.Forms.ColumnHeader();
            this.chZip = new System.Windows.Forms.ColumnHeader();
            this.chName2 = new System.Windows.Forms.ColumnHeader();
            this.panelFiltr = new System.Windows.Forms.Panel();
            this.textBoxFilterEmail = new System.Windows.Forms.TextBox();
            this.textBoxOrgName = new System.Windows.Forms.TextBox();
            this.labelItemsCount = new System.Windows.Forms.Label();
            this.labItemsCount = new System.Windows.Forms.Label();
            this.labFilterBy = new System.Windows.Forms.Label();
            this.checkBoxJmeno = new System.Windows.Forms.CheckBox();
            this.btnLoadQI = new System.Windows.Forms.Button();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.textBoxFilterJmeno = new System.Windows.Forms.TextBox();
            this.checkBoxJeClenemOrg = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelZaklad.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelFiltr.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelZaklad
            // 
            this.panelZaklad.Controls.Add(this.panel1);
            this.panelZaklad.Controls.Add(this.panelFiltr);
            resources.ApplyResources(this.panelZaklad, "panelZaklad");
            this.panelZaklad.Name = "panelZaklad";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvPersonList);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // lvPersonList
            // 
            this.lvPersonList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chTown,
            this.chStreet,
            this.chZip,
            this.chName2});
            resources.ApplyResources(this.lvPersonList, "lvPersonList");
            this.lvPersonList.FullRowSelect = true;
            this.lvPersonList.GridLines = true;
            this.lvPersonList.HideSelection = false;
            this.lvPersonList.MultiSelect = false;
            this.lvPersonList.Name = "lvPersonList";
            this.lvPersonList.ShowGroups = false;
            this.lvPersonList.UseCompatibleStateImageBehavior = false;
            this.lvPersonList.View = System.Windows.Forms.View.Details;
            this.lvPersonList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvPersonList_ColumnClick);
            this.lvPersonList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvPersonList_RetrieveVirtualItem);
            this.lvPersonList.Enter += new System.EventHandler(this.lvPersonList_Enter);
            this.lvPersonList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvPersonList_KeyDown);
            this.lvPersonList.Leave += new System.EventHandler(this.lvPersonList_Leave);
            this.lvPersonList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvPersonList_MouseDoubleClick);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // chTown
            // 
            resources.ApplyResources(this.chTown, "chTown");
            // 
            // chStreet
            // 
            resources.ApplyResources(this.chStreet, "chStreet");
            // 
            // chZip
            // 
            resources.ApplyResources(this.chZip, "chZip");
            // 
            // chName2
            // 
            resources.ApplyResources(this.chName2, "chName2");
            // 
            // panelFiltr
            // 
            this.panelFiltr.Controls.Add(this.textBoxFilterEmail);
            this.panelFiltr.Controls.Add(this.textBoxOrgName);
            this.panelFiltr.Controls.Add(this.labelItemsCount);
            this.panelFiltr.Controls.Add(this.labItemsCount);
            this.panelFiltr.Controls.Add(this.labFilterBy);
            this.panelFiltr.Controls.Add(this.checkBoxJmeno);
            this.panelFiltr.Controls.Add(this.btnLoadQI);
            this.panelFiltr.Controls.Add(this.checkBoxEmail);
            this.panelFiltr.Controls.Add(this.textBoxFilterJmeno);
            this.panelFiltr.Controls.Add(this.checkBoxJeClenemOrg);
            resources.ApplyResources(this.panelFiltr, "panelFiltr");
            this.panelFiltr.Name = "panelFiltr";
            // 
            // textBoxFilterEmail
            // 
            resources.ApplyResources(this.textBoxFilterEmail, "textBoxFilterEmail");
            this.textBoxFilterEmail.Name = "textBoxFilterEmail";
            this.textBoxFilterEmail.ReadOnly = true;
            this.textBoxFilterEmail.TabStop = false;
            // 
            // textBoxOrgName
            // 
            resources.ApplyResources(this.textBoxOrgName, "textBoxOrgName");
            this.textBoxOrgName.Name = "textBoxOrgName";
            this.textBoxOrgName.ReadOnly = true;
            this.textBoxOrgName.TabStop = false;
            // 
            // labelItemsCount
            // 
            resources.ApplyResources(this.labelItemsCount, "labelItemsCount");
            this.labelItemsCount.Name = "labelItemsCount";
            // 
            // labItemsCount
            // 
            resources.ApplyResources(this.labItemsCount, "labItemsCount");
            this.labItemsCount.Name = "labItemsCount";
            // 
            // labFilterBy
            // 
            resources.ApplyResources(this.labFilterBy, "labFilterBy");
            this.labFilterBy.Name = "labFilterBy";
            // 
            // checkBoxJmeno
            // 
            resources.ApplyResources(this.checkBoxJmeno, "checkBoxJmeno");
            this.checkBoxJmeno.Checked = true;
            this.checkBoxJmeno.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJmeno.Name = "checkBoxJmeno";
            this.checkBoxJmeno.UseVisualStyleBackColor = true;
            // 
            // btnLoadQI
            // 
            resources.ApplyResources(this.btnLoadQI, "btnLoadQI");
            this.btnLoadQI.Name = "btnLoadQI";
            this.btnLoadQI.UseVisualStyleBackColor = true;
            this.btnLoadQI.Click += new System.EventHandler(this.btnLoadQI_Click);
            // 
            // checkBoxEmail
            // 
            resources.ApplyResources(this.checkBoxEmail, "checkBoxEmail");
            this.checkBoxEmail.Checked = true;
            this.checkBoxEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            // 
            // textBoxFilterJmeno
            // 
            resources.ApplyResources(this.textBoxFilterJmeno, "textBoxFilterJmeno");
            this.textBoxFilterJmeno.Name = "textBoxFilterJmeno";
            this.textBoxFilterJmeno.TextChanged += new System.EventHandler(this.textBoxFilterJmeno_TextChanged);
            // 
            // checkBoxJeClenemOrg
            // 
            resources.ApplyResources(this.checkBoxJeClenemOrg, "checkBoxJeClenemOrg");
            this.checkBoxJeClenemOrg.Checked = true;
            this.checkBoxJeClenemOrg.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxJeClenemOrg.Name = "checkBoxJeClenemOrg";
            this.checkBoxJeClenemOrg.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // SelectPerson
            // 
            this.AcceptButton = this.btnLoadQI;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelZaklad);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SelectPersonFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SelectPersonFormLocation;
            this.Name = "SelectPerson";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectPerson_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectPerson_FormClosed);
            this.Shown += new System.EventHandler(this.SelectPerson_Shown);
            this.panelZaklad.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelFiltr.ResumeLayout(false);
            this.panelFiltr.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
