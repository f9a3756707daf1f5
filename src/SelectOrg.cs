/*
 * Runs a dialog for finding and choosing an organisation in QI. The data set is opened through
 * either a COM object (DS) or a native handle (HDS). Each load builds a filter from the
 * membership, e-mail and OrgNazevID criteria, reads the matching rows into oOrgList and shows them
 * sorted in lvOrgList. SelectOrg_Shown opens the data set and may load at once, and
 * SelectOrg_FormClosed releases it and saves the size, column widths and sort to settings. After
 * every refill the positions in lvOrgList match oOrgList, so the chosen row's index picks the Org
 * whose PobockaID, or else ID, becomes SelectedOrgID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EConnectProxy;   // pro TEDataSet
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using QIOutlookAddIn;

namespace QIOutlookAddIn
{
    public partial class SelectOrg : Form
    {
        /// <summary>
        /// Data set and field IDs. They are used in CreateDS, inside filter text, in GetFieldValue
        /// and as the tokens stored in SortBy and in settings, so changing one changes saved sort
        /// settings too.
        /// </summary>
        private const string OrgDSID = "8118062,10";
        private const string OrgNazevID = "8118104,10";
        private const string OrgSidloID = "8118105,10";
        private const string OrgUliceID = "8118115,10";
        private const string OrgPSCID = "8118116,10";
        private const string OrgKodID = "8118103,10";
        private const string OrgEmailID = "8118106,10";
        /// <summary>
        /// The two halves of a person reference, compared separately with LByID and RByID of
        /// fFilterPersonID when membership filtering is on.
        /// </summary>
        private const string OrgOsobaICID = "8118080,10.ic_a";
        private const string OrgOsobaUID = "8118080,10.u_a";
        private const string OrgPobockaID = "13973778,10";
        /// <summary>
        /// Read only to build PobockaID, which takes precedence over ID when a row is selected.
        /// </summary>
        private const string OrgPobockaICID = "13973060,10.ic";
        private const string OrgPobockaUID = "13973060,10.u";
        /// <summary>
        /// Rows from the last load. SortAndFillItems reorders this list and rebuilds lvOrgList in
        /// the same order, so a list item's Index is its position here.
        /// </summary>
        List<Org> oOrgList;
        /// <summary>
        /// Counts the rows read by the last btnLoadQI_Click. It is reset to 0 before each load.
        /// </summary>
        private int ItemsCount;
        /// <summary>
        /// SortBy holds one of the field ID constants, and SortDir is "asc", "desc" or "" (no
        /// column order). Both are saved and restored through settings.
        /// </summary>
        private string SortBy;
        private string SortDir;
        /// <summary>
        /// Native data set handle, used when bComDll is false. A value above zero means it is open,
        /// and CloseDR resets it to zero.
        /// </summary>
        private IntPtr HDS;
        /// <summary>
        /// COM data set, used when bComDll is true. Null means it is not open.
        /// </summary>
        private TEDataSet DS;
        private bool fBatchMode;
        /// <summary>
        /// Filled per row in the COM branch of btnLoadQI_Click. A field whose access type is not 1
        /// is stored as "".
        /// </summary>
        private bool OrgNazev_isEnabled, OrgSidlo_isEnabled, OrgUlice_isEnabled, OrgPSC_isEnabled, OrgKod_isEnabled, OrgPobocka_isEnabled;

        public bool BatchMode
        {
            set { fBatchMode = value; }
        }
        /// <summary>
        /// True only when the last load left two or more rows. FindOrgByEmail accepts exactly one.
        /// </summary>
        public bool MoreOrgs
        {
            get { return (lvOrgList.Items.Count > 1); }
        }
        public string FilterEmail
        {
            set { textBoxFilterEmail.Text = value; }
        }
        public bool CheckEmail
        {
            set { checkBoxEmail.Checked = value; }
        }

        private string fFilterPersonID = "";
        /// <summary>
        /// An empty value is stored as "0,0". SetButtons treats both "" and "0,0" as meaning no
        /// person, which disables the membership filter.
        /// </summary>
        public string FilterPersonID
        {
            set
            {
                fFilterPersonID = value; if (fFilterPersonID == "") fFilterPersonID = "0,0";
            }
        }

        public string PersonName
        {
            set
            {
                textBoxPersonName.Text = value;
            }
        }

        public string FilterNazevOrg
        {
            set { textBoxFilterNazev.Text = value; }
        }

        private string fSelectedOrgID = "";
        /// <summary>
        /// Stays "" until btnOK_Click or FindOrgByEmail reads a row. SelectOrg_FormClosing refuses
        /// an OK close while it is still "".
        /// </summary>
        public string SelectedOrgID
        {
            get { return fSelectedOrgID; }
        }

        private string fSelectedOrgName = "";
        public string SelectedOrgName
        {
            get { return fSelectedOrgName; }
        }



        /// <summary>
        /// InitializeComponent binds Location to the SelectOrgFormLocation setting, so the saved
        /// position is already applied when the check below runs.
        /// </summary>
        public SelectOrg()
        {
            InitializeComponent();
            // A saved position that is empty, negative, or past the virtual screen's width or
            // height is dropped in favour of centring on the parent. For example, a point of (-20,
            // 100) fails the X < 0 test.
            if ((Location == System.Drawing.Point.Empty) || (Location.X > SystemInformation.VirtualScreen.Width) || (Location.Y > SystemInformation.VirtualScreen.Height) || (Location.X < 0) || (Location.Y < 0))
                StartPosition = FormStartPosition.CenterParent;

            // Default sort is OrgNazevID ascending. SelectOrg_Shown replaces it with the saved
            // sort if one exists.
            oOrgList = new List<Org>();
            SortBy = OrgNazevID;
            SortDir = "asc";
            labelItemsCount.Text = "";
        }

        /// <summary>
        /// Runs the Shown and load path without displaying the form. It forces an e-mail-only
        /// search, and when exactly one row comes back it stores that row as the selection and
        /// returns true. Zero or several matches, or an exception, return false.
        /// </summary>
        public bool FindOrgByEmail()
        {
            bool okNalezeno = false; //vychozi stav

            try
            {
                // Restores settings, opens the data set and may already load with the caller's
                // criteria. The flags below are then overridden for a second, e-mail-only load.
                SelectOrg_Shown(this, null);

                //nastavit par. pro automaticke hledani podle e-mailu
                checkBoxJeClenemOrg.Checked = false;
                checkBoxEmail.Checked = true;
                checkBoxNazev.Checked = false;

                btnLoadQI_Click(btnLoadQI, null);

                // Items were refilled from oOrgList in the same order, so the item's Index
                // addresses the matching Org.
                if (lvOrgList.Items.Count == 1)
                {
                    Org oOrg = oOrgList[lvOrgList.Items[0].Index];
                    // A branch ID, when the row has one, is returned instead of the organisation
                    // ID.
                    fSelectedOrgID = (oOrg.PobockaID != null ? oOrg.PobockaID : oOrg.ID);
                    fSelectedOrgName = oOrg.Nazev;
                    okNalezeno = true;
                }
            }
            catch (Exception e)
            {
                ThisAddIn.DoException(e, "", false);
            }
            // The form may never be shown, so what this opened is released here; Shown opens it
            // again.
            CloseDR();

            return (okNalezeno);
        }

        /// <summary>
        /// Uses the COM dataset when bComDll is set and the native handle otherwise. A positive HDS
        /// or an existing DS means the data set is already open and is kept. On failure the form is
        /// closed and false is returned.
        /// </summary>
        private bool OpenDR()
        {
            bool OpenDR_Ok = false;
            if (ThisAddIn.oPlugin.ConnectQI())
            {
                // An open native handle is reused as is, and no new data set is created.
                OpenDR_Ok = (long)HDS > 0;
                if (!(OpenDR_Ok))
                {
                    string AccessType = "dsaReadNonVisible";
                    // The current time is formatted with invariant culture as in 2024-01-31
                    // 08:05:09.123, so the text does not depend on the user's locale.
                    string TimeWhere = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    if (ThisAddIn.oPlugin.bComDll)
                    {
                        // Parameters are set only on a newly created DS. A DS that already exists
                        // keeps its earlier parameters.
                        if ((DS == null))
                        {
                            DS = ThisAddIn.oPlugin.EConnCls.CreateDS(OrgDSID);
                            DS.SetParam("GETALL", "1");
                            DS.SetParam("NOMACROS", "0");
                            DS.SetParam("ACCESSTYPE", AccessType);
                            DS.SetParam("TIMEWHERE", TimeWhere);
                            DS.SetParam("CHECKRIGHTS", "1");
                        }
                        // A DS already there is kept, as a positive HDS is.
                        OpenDR_Ok = DS != null;
                    }
                    else
                    {
                        // Res is passed by ref to every CheckQIError call here. HDS takes whatever
                        // value CheckQIError returns for the create call.
                        int Res = 1;
                        HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(OrgDSID), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", 1), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "NOMACROS", "0", 1), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", AccessType, AccessType.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "TIMEWHERE", TimeWhere, TimeWhere.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "CHECKRIGHTS", "1", 1), ref Res, ThisAddIn.TypHlas.Dlg);
                        // Success is judged only by the handle. The result codes of the SetParam
                        // calls do not affect it.
                        OpenDR_Ok = (long)HDS > 0;
                    }
                }
            }
            // Closing the form on failure also raises FormClosed, which calls CloseDR and saves
            // settings.
            if (!(OpenDR_Ok)) { Close(); }
            return (OpenDR_Ok);
        }
        /// <summary>
        /// Only the branch selected by bComDll is released. Clearing DS or HDS lets the next OpenDR
        /// create a new data set, and DisconnectQI runs whether or not anything was open.
        /// </summary>
        private void CloseDR()
        {
            int Res = 1;
            if (ThisAddIn.oPlugin.bComDll)
            {
                if ((DS != null))
                {
                    DS.Close();
                    DS.DestroyDS();
                    DS = null;
                }
            }
            else if ((long)HDS > 0)
            {
                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                HDS = System.IntPtr.Zero;
            }
            ThisAddIn.oPlugin.DisconnectQI(false, false, false);
        }

        /// <summary>
        /// Double-click and Enter go through the OK button, so they take the same selection and
        /// close path as clicking it.
        /// </summary>
        private void PerformSelectOrg()
        {
            btnOK.PerformClick();
        }

        /// <summary>
        /// Sorts oOrgList and rebuilds every list item from it. This keeps the
        /// item-index-to-list-index mapping that btnOK_Click and FindOrgByEmail depend on.
        /// </summary>
        private void SortAndFillItems()
        {
            oOrgList.Sort(CompareOrg);
            // Items are added directly, so virtual mode is turned off. Sorting is set to None so
            // the control does not reorder the items and break the index mapping.
            lvOrgList.VirtualMode = false;
            lvOrgList.BeginUpdate();
            lvOrgList.Items.Clear();
            lvOrgList.Sorting = SortOrder.None;
            for (int i = 0; i < oOrgList.Count; i++)
            {
                // Each item's text and five subitems follow the column order: OrgNazevID, Sidlo,
                // Ulice, PSC, Kod, Pobocka.
                lvOrgList.Items.Add(oOrgList[i].Nazev);
                lvOrgList.Items[lvOrgList.Items.Count - 1].SubItems.Add(oOrgList[i].Sidlo);
                lvOrgList.Items[lvOrgList.Items.Count - 1].SubItems.Add(oOrgList[i].Ulice);
                lvOrgList.Items[lvOrgList.Items.Count - 1].SubItems.Add(oOrgList[i].PSC);
                lvOrgList.Items[lvOrgList.Items.Count - 1].SubItems.Add(oOrgList[i].Kod);
                lvOrgList.Items[lvOrgList.Items.Count - 1].SubItems.Add(oOrgList[i].Pobocka);
            }

            // "desc" maps to ▼, "" to no symbol, and any other value to ▲.
            string SortDirSymbol = (SortDir == "desc" ? "▼" : (SortDir == "" ? "" : "▲"));

            // The old marker is removed from every header first, so only the sorted column shows
            // one. For example, "X ▲" becomes "X", and then "X ▼" if that column is now sorted in
            // descending order.
            for (int ci = 0; ci < lvOrgList.Columns.Count; ci++)
            {
                // Removes sort identifier from ColumnHeader text
                if (lvOrgList.Columns[ci].Text.EndsWith(" ▲") || (lvOrgList.Columns[ci].Text.EndsWith(" ▼")))
                    lvOrgList.Columns[ci].Text = lvOrgList.Columns[ci].Text.Substring(0, lvOrgList.Columns[ci].Text.Length - 2);
                // The column index must line up with the SortBy constant in the same way as the
                // switch in lvOrgList_ColumnClick.
                if (SortDirSymbol != "")
                    if ((ci == 0 && SortBy == OrgNazevID)
                        || (ci == 1 && SortBy == OrgSidloID)
                        || (ci == 2 && SortBy == OrgUliceID)
                        || (ci == 3 && SortBy == OrgPSCID)
                        || (ci == 4 && SortBy == OrgKodID)
                        || (ci == 5 && SortBy == OrgPobockaID))
                        lvOrgList.Columns[ci].Text += " " + SortDirSymbol;
            }

            lvOrgList.EndUpdate();
            // The count labels are hidden when the list is empty, for example after a load that
            // was refused for too many rows.
            labelItemsCount.Text = lvOrgList.Items.Count.ToString();
            labelItemsCount.Visible = lvOrgList.Items.Count > 0;
            labItemsCount.Visible = lvOrgList.Items.Count > 0;

        }

        /// <summary>
        /// Comparison delegate for List.Sort. It compares the field chosen by SortBy with string
        /// CompareTo. With SortDir "" every pair compares equal, so no column order is imposed.
        /// </summary>
        private int CompareOrg(Org a, Org b)
        {
            int result = 0;
            if (SortDir != "")
            {
                switch (SortBy)
                {
                    case OrgNazevID:
                        result = (a.Nazev).CompareTo(b.Nazev);
                        break;
                    case OrgSidloID:
                        result = (a.Sidlo).CompareTo(b.Sidlo);
                        break;
                    case OrgUliceID:
                        result = (a.Ulice).CompareTo(b.Ulice);
                        break;
                    case OrgPSCID:
                        result = (a.PSC).CompareTo(b.PSC);
                        break;
                    case OrgKodID:
                        result = (a.Kod).CompareTo(b.Kod);
                        break;
                    case OrgPobockaID:
                        result = (a.Pobocka).CompareTo(b.Pobocka);
                        break;
                    default:
                        result = 0;
                        break;
                }
                // "desc" negates the result. For example, if a.PSC is "100" and b.PSC is "200",
                // CompareTo gives a negative value, and descending makes it positive, so b comes
                // first.
                result = (SortDir == "desc" ? -result : result);
            }
            return result;
        }

        private void SetButtons()
        {
            // Membership filtering needs a real person ID. Without one the box is disabled and
            // also unchecked, so btnLoadQI_Click never builds a person filter from "0,0".
            checkBoxJeClenemOrg.Enabled = (fFilterPersonID != "" && fFilterPersonID != "0,0");
            if (!checkBoxJeClenemOrg.Enabled)
                checkBoxJeClenemOrg.Checked = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With no single selected row, the earlier selection, or "", is kept.
            // SelectOrg_FormClosing then blocks the close if nothing was ever chosen.
            if (lvOrgList.SelectedItems.Count == 1)
            {
                Org oOrg = oOrgList[lvOrgList.SelectedItems[0].Index];
                fSelectedOrgID = (oOrg.PobockaID != null ? oOrg.PobockaID : oOrg.ID);
                fSelectedOrgName = oOrg.Nazev;
            }
            // Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing on Cancel comes from the DialogResult.Cancel assigned to the button in
        /// InitializeComponent, not from this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void SelectOrg_Shown(object sender, EventArgs e)
        {
            this.Icon = QIOutlookAddIn.Properties.Resources.FormIcon;
            try
            {
                // An empty saved size keeps the designer size. Only the first five column widths
                // are restored here, matching what SelectOrg_FormClosed saves.
                if (QIOutlookAddIn.Properties.Settings.Default.SelectOrgFormSize != System.Drawing.Size.Empty) { Size = QIOutlookAddIn.Properties.Settings.Default.SelectOrgFormSize; }
                lvOrgList.Columns[0].Width = QIOutlookAddIn.Properties.Settings.Default.SelectOrgchNameWidth;
                lvOrgList.Columns[1].Width = QIOutlookAddIn.Properties.Settings.Default.SelectOrgchTownWidth;
                lvOrgList.Columns[2].Width = QIOutlookAddIn.Properties.Settings.Default.SelectOrgchStreetWidth;
                lvOrgList.Columns[3].Width = QIOutlookAddIn.Properties.Settings.Default.SelectOrgchZipWidth;
                lvOrgList.Columns[4].Width = QIOutlookAddIn.Properties.Settings.Default.SelectOrgchCodeWidth;

                // Restore last sorting
                if (QIOutlookAddIn.Properties.Settings.Default.SelectOrgSortBy != "") { SortBy = QIOutlookAddIn.Properties.Settings.Default.SelectOrgSortBy; SortDir = QIOutlookAddIn.Properties.Settings.Default.SelectOrgSortDir; }
                // The empty catch lets the form open even when a setting cannot be read or
                // applied.
                SetButtons();
            }
            catch { }
            
            // A person name takes precedence: e-mail stays as the caller set it only when
            // membership is not checked. SetButtons below may still clear membership if no person
            // ID was given.
            checkBoxJeClenemOrg.Checked = (textBoxPersonName.Text != "");
            checkBoxEmail.Checked = (checkBoxEmail.Checked && (!checkBoxJeClenemOrg.Checked) && (textBoxFilterEmail.Text != ""));
            // The OrgNazevID filter starts enabled only when the caller supplied text for it.
            checkBoxNazev.Checked = (textBoxFilterNazev.Text != "");

            // The list and labels are cleared and the form is painted before OpenDR, which may
            // block while it connects.
            oOrgList.Clear();
            SortAndFillItems();
            SetButtons();
            this.Update();
            if (OpenDR())
            {
                // The load runs at once only when the caller passed at least one criterion.
                // Otherwise the user starts it with the load button.
                if ((textBoxFilterNazev.Text != "") || (textBoxFilterEmail.Text != "") || (textBoxPersonName.Text != ""))
                    btnLoadQI.PerformClick();
            }
            // Focus goes to the OrgNazevID text box, where AcceptButton is the load button, so
            // Enter there runs a search.
            this.ActiveControl = textBoxFilterNazev;
        }

        private void SelectOrg_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // The data set is released before the settings are saved. A failure in either step
                // is reported through DoException and does not block the close.
                CloseDR();

                QIOutlookAddIn.Properties.Settings.Default.SelectOrgFormSize = this.Size;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgchNameWidth = lvOrgList.Columns[0].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgchTownWidth = lvOrgList.Columns[1].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgchStreetWidth = lvOrgList.Columns[2].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgchZipWidth = lvOrgList.Columns[3].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgchCodeWidth = lvOrgList.Columns[4].Width;

                // Save last sorting
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgSortBy = SortBy;
                QIOutlookAddIn.Properties.Settings.Default.SelectOrgSortDir = SortDir;

                QIOutlookAddIn.Properties.Settings.Default.Save();

                lvOrgList.Items.Clear();
            }
            catch (Exception exc)
            {
                ThisAddIn.DoException(exc, "", false);
            }
        }

        private void lvOrgList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PerformSelectOrg();
        }

        private void lvOrgList_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Enter selects. Enter with Shift, Ctrl or Alt is ignored.
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Return)
                PerformSelectOrg();
        }



        /// <summary>
        /// Builds a PARAMS string of "id=value" lines and a FILTER expression joined with " and ".
        /// It then reads all rows into oOrgList and refills the list. If every criterion is off or
        /// empty, a message is shown and the previous results stay in place.
        /// </summary>
        private void btnLoadQI_Click(object sender, EventArgs e)
        {
            string OrgFilter = "";
            string Params, OrgEmail;
            if (!ThisAddIn.oPlugin.QIConnected)
                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
            {
                // Each ...Len is passed by ref and receives the length of the text written into the
                // matching buffer. ToString(0, ...Len) cuts the value to that length. Res serves
                // the non-field calls.
                int Res = 1, ICLen = 1, ULen = 1, NazevLen = 1, SidloLen = 1, UliceLen = 1, PSCLen = 1, KodLen = 1, PobockaLen = 1, PobockaICLen = 1, PobockaULen = 1;
                System.Text.StringBuilder FieldValueIC = new StringBuilder(20);
                System.Text.StringBuilder FieldValueU = new StringBuilder(20);
                System.Text.StringBuilder FieldValueNazev = new StringBuilder(200);
                System.Text.StringBuilder FieldValueSidlo = new StringBuilder(200);
                System.Text.StringBuilder FieldValueUlice = new StringBuilder(200);
                System.Text.StringBuilder FieldValuePSC = new StringBuilder(200);
                System.Text.StringBuilder FieldValueKod = new StringBuilder(200);
                System.Text.StringBuilder FieldValuePobocka = new StringBuilder(200);
                System.Text.StringBuilder FieldValuePobockaIC = new StringBuilder(200);
                System.Text.StringBuilder FieldValuePobockaU = new StringBuilder(200);
                try
                {
                    // The membership and e-mail flags are always written to Params as 1 or 0. The
                    // person ID line is added only when membership is on.
                    Params = "8118100,10=" + (checkBoxJeClenemOrg.Checked ? "1" : "0") + "\n";
                    if (checkBoxJeClenemOrg.Checked)
                    {
                        // Produces ("8118080,10.ic_a" = L and "8118080,10.u_a" = R), where L and R
                        // are the results of LByID and RByID for fFilterPersonID.
                        OrgFilter += (OrgFilter != "" ? " and " : "") + "("
                          + "\"" + OrgOsobaICID + "\" = " + QIStrings.LByID(fFilterPersonID)
                          + " and \"" + OrgOsobaUID + "\" = " + QIStrings.RByID(fFilterPersonID) + ")";
                        Params += "14076576,10='" + fFilterPersonID + "'" + "\n";
                    }
                    Params += "8118109,10=" + (checkBoxEmail.Checked ? "1" : "0") + "\n";
                    if (checkBoxEmail.Checked)
                    {
                        // The e-mail text is compared for equality. A checked box with an empty
                        // address still adds a clause, comparing against ''.
                        OrgFilter += (OrgFilter != "" ? " and " : "") + "(\"" + OrgEmailID + "\" = '" + QIStrings.DoubleApostrophe(textBoxFilterEmail.Text) + "')";
                    }
                    // A checked OrgNazevID box with empty text adds nothing. The text is matched
                    // as a substring through like '%…%'.
                    if (checkBoxNazev.Checked && textBoxFilterNazev.Text != "")
                        OrgFilter += (OrgFilter != "" ? " and " : "") + "\"" + OrgNazevID + "\" like '%" + QIStrings.CheckFilterStr(textBoxFilterNazev.Text) + "%'";

                    if (OrgFilter != "")
                    {
                        // The previous results are cleared only once a filter exists, before the
                        // row count check. A refused load therefore leaves an empty list.
                        oOrgList.Clear();
                        ItemsCount = 0;
                        if (ThisAddIn.oPlugin.bComDll)
                        {
                            // An active data set is closed first so that the new PARAMS and FILTER
                            // take effect when it is opened.
                            if (DS.Active()) DS.Close();
                            DS.SetParam("PARAMS", Params);
                            DS.SetParam("FILTER", OrgFilter);
                            // TestRecCount decides whether the row count is acceptable. If it is
                            // not, the message is shown and nothing is read.
                            if (!ThisAddIn.oPlugin.TestRecCount(DS, OrgDSID, OrgFilter, HDS))
                                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                            {
                                DS.Open();
                                while (!DS.EOF())
                                {
                                    ItemsCount++;
                                    OrgNazev_isEnabled = (DS.GetFieldAccessType(OrgNazevID) == 1);
                                    OrgSidlo_isEnabled = (DS.GetFieldAccessType(OrgSidloID) == 1);
                                    OrgUlice_isEnabled = (DS.GetFieldAccessType(OrgUliceID) == 1);
                                    OrgPSC_isEnabled = (DS.GetFieldAccessType(OrgPSCID) == 1);
                                    OrgKod_isEnabled = (DS.GetFieldAccessType(OrgKodID) == 1);
                                    OrgPobocka_isEnabled = (DS.GetFieldAccessType(OrgPobockaID) == 1);
                                    var oOrg = new Org();
                                    // The ID is built from the "ic" and "u" fields joined by a
                                    // comma, the same form used for fFilterPersonID.
                                    oOrg.ID = String.Format("{0},{1}", DS.GetFieldValue("ic"), DS.GetFieldValue("u"));
                                    oOrg.Nazev = (OrgNazev_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgNazevID)) : "");
                                    oOrg.Sidlo = (OrgSidlo_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgSidloID)) : "");
                                    oOrg.Ulice = (OrgUlice_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgUliceID)) : "");
                                    oOrg.PSC = (OrgPSC_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgPSCID)) : "");
                                    oOrg.Kod = (OrgKod_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgKodID)) : "");
                                    oOrg.Pobocka = (OrgPobocka_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(OrgPobockaID)) : "");
                                    // PobockaID stays null when the branch IC field has no value,
                                    // and the selection then falls back to ID.
                                    if (DS.GetFieldValue(OrgPobockaICID) != null)
                                        oOrg.PobockaID = String.Format("{0},{1}", DS.GetFieldValue(OrgPobockaICID), DS.GetFieldValue(OrgPobockaUID));
                                    oOrgList.Add(oOrg);
                                    DS.Next();
                                }
                            }
                        }
                        else
                        {
                            if (EConnectCls.DSActive(HDS) == 1) { ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref Res, ThisAddIn.TypHlas.Dlg); }
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "PARAMS", Params, Params.Length), ref Res, ThisAddIn.TypHlas.Dlg);
                            if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", OrgFilter, OrgFilter.Length), ref Res, ThisAddIn.TypHlas.Dlg) >= 0)
                            {
                                if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref Res, ThisAddIn.TypHlas.Dlg) >= 0)
                                {
                                    // The native branch refuses more than 500 rows. Exactly 500
                                    // are still read.
                                    int Count = EConnectCls.DSRecordCount(HDS);
                                    if (Count > 500) { MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                                    else
                                    {
                                        // The loop runs while DSEOF, as returned through
                                        // CheckQIError, is 0, and DSNext at the end of the body
                                        // advances the row.
                                        while (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(HDS), ref Res, ThisAddIn.TypHlas.Dlg) == 0)
                                        {
                                            ItemsCount++;
                                            // The same buffers and length variables are reused for
                                            // every row. The IC and U buffers hold 20 characters
                                            // and the others hold 200.
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "ic", FieldValueIC, FieldValueIC.Capacity), ref ICLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "u", FieldValueU, FieldValueU.Capacity), ref ULen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgNazevID, FieldValueNazev, FieldValueNazev.Capacity), ref NazevLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgSidloID, FieldValueSidlo, FieldValueSidlo.Capacity), ref SidloLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgUliceID, FieldValueUlice, FieldValueUlice.Capacity), ref UliceLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgPSCID, FieldValuePSC, FieldValuePSC.Capacity), ref PSCLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgKodID, FieldValueKod, FieldValueKod.Capacity), ref KodLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgPobockaID, FieldValuePobocka, FieldValuePobocka.Capacity), ref PobockaLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgPobockaICID, FieldValuePobockaIC, FieldValuePobockaIC.Capacity), ref PobockaICLen, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, OrgPobockaUID, FieldValuePobockaU, FieldValuePobockaU.Capacity), ref PobockaULen, ThisAddIn.TypHlas.Dlg);

                                            var oOrg = new Org();
                                            oOrg.ID = FieldValueIC.ToString(0, ICLen) + "," + FieldValueU.ToString(0, ULen);
                                            oOrg.Nazev = FieldValueNazev.ToString(0, NazevLen);
                                            oOrg.Sidlo = FieldValueSidlo.ToString(0, SidloLen);
                                            oOrg.Ulice = FieldValueUlice.ToString(0, UliceLen);
                                            oOrg.PSC = FieldValuePSC.ToString(0, PSCLen);
                                            oOrg.Kod = FieldValueKod.ToString(0, KodLen);
                                            oOrg.Pobocka = FieldValuePobocka.ToString(0, PobockaLen);
                                            // Here the branch ID is built only when the branch
                                            // text is non-empty, unlike the COM branch, which
                                            // tests the IC field for null.
                                            if (oOrg.Pobocka != "")
                                            {
                                                oOrg.PobockaID = FieldValuePobockaIC.ToString(0, PobockaICLen) + "," + FieldValuePobockaU.ToString(0, PobockaULen);
                                            }

                                            oOrgList.Add(oOrg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(HDS), ref Res, ThisAddIn.TypHlas.Dlg);
                                        }
                                    }
                                }
                            }
                        }
                        // This also runs after a refused load, which clears the visible list and
                        // hides the count labels.
                        SortAndFillItems();
                    }
                    else
                    {
                        MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                catch (Exception exc)
                {
                    ThisAddIn.DoException(exc, "", false);
                }
            }
        }

        /// <summary>
        /// While the list has focus, Enter confirms the selection. Elsewhere it starts a load,
        /// which is also the designer's default.
        /// </summary>
        private void lvOrgList_Enter(object sender, EventArgs e)
        {
            AcceptButton = btnOK;
        }

        private void lvOrgList_Leave(object sender, EventArgs e)
        {
            AcceptButton = btnLoadQI;
        }

        /// <summary>
        /// A click on the column already sorted cycles its order from asc to desc to none and back
        /// to asc. A click on another column sorts it ascending. An index outside 0–5 falls back to
        /// OrgNazevID.
        /// </summary>
        private void lvOrgList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sender is ListView)
            {
                if (sender == lvOrgList)
                {
                    string _SortBy;
                    var ch = lvOrgList.Columns[e.Column];
                    switch (ch.Index)
                    {
                        case 0:
                            _SortBy = OrgNazevID;
                            break;
                        case 1:
                            _SortBy = OrgSidloID;
                            break;
                        case 2:
                            _SortBy = OrgUliceID;
                            break;
                        case 3:
                            _SortBy = OrgPSCID;
                            break;
                        case 4:
                            _SortBy = OrgKodID;
                            break;
                        case 5:
                            _SortBy = OrgPobockaID;
                            break;
                        default:
                            _SortBy = OrgNazevID;
                            break;
                    }
                    if (_SortBy == SortBy)
                        SortDir = (SortDir == "desc" ? "" : (SortDir == "asc" ? "desc" : "asc"));
                    else
                    {
                        SortBy = _SortBy;
                        SortDir = "asc";
                    }
                    SortAndFillItems();
                }
            }

        }

        /// <summary>
        /// Fills a requested virtual item from oOrgList at the same index. A new item gets empty
        /// subitems for every column after the first, which are then set per column. Indexes at or
        /// beyond the list size are left unfilled.
        /// </summary>
        private void lvOrgList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (e.ItemIndex < oOrgList.Count)
            {
                if (e.Item == null)
                {
                    e.Item = new ListViewItem(oOrgList[e.ItemIndex].Nazev);
                    for (int c = 1; c < lvOrgList.Columns.Count; c++)
                    {
                        e.Item.SubItems.Add("");
                    }
                }
                else { e.Item.Text = oOrgList[e.ItemIndex].Nazev; }
                for (int c = 1; c < lvOrgList.Columns.Count; c++)
                {
                    switch (c)
                    {
                        case 1:
                            e.Item.SubItems[c].Text = oOrgList[e.ItemIndex].Sidlo;
                            break;
                        case 2:
                            e.Item.SubItems[c].Text = oOrgList[e.ItemIndex].Ulice;
                            break;
                        case 3:
                            e.Item.SubItems[c].Text = oOrgList[e.ItemIndex].PSC;
                            break;
                        case 4:
                            e.Item.SubItems[c].Text = oOrgList[e.ItemIndex].Kod;
                            break;
                        case 5:
                            e.Item.SubItems[c].Text = oOrgList[e.ItemIndex].Pobocka;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Typing OrgNazevID text turns its filter on. Clearing the text does not turn it off.
        /// </summary>
        private void textBoxFilterNazev_TextChanged(object sender, EventArgs e)
        {
            if (textBoxFilterNazev.Text != "" && !checkBoxNazev.Checked)
                checkBoxNazev.Checked = true;
        }

        /// <summary>
        /// An OK close with no selected ID is cancelled and explained. Because FormClosed does not
        /// follow a cancelled close, the data set stays open and the dialog stays usable.
        /// </summary>
        private void SelectOrg_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && fSelectedOrgID == "")
            {
                e.Cancel = true;
                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelectionExpected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

    }
}
