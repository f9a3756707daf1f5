/*
 * Lets the user search QI contacts by a text filter over chosen columns, list the matches, and
 * tick rows whose Email values are joined into labelEmails. On Shown it restores the size, column
 * widths and sort from settings, then opens a data source through OpenDR. That source is either
 * the COM object DS or the native handle HDS, chosen by bComDll. btnLoadQI_Click builds a filter,
 * reads the matching rows into oKontakty and hands them to SortAndFillItems. Column clicks change
 * SortBy/SortDir and refill the list, and on close CloseDR releases the source and the layout is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QIOutlookAddIn
{
    public partial class SelectEmail : Form
    {
        /// <summary>
        /// Native data source handle, used when bComDll is false; zero means nothing is open, and
        /// OpenDR and CloseDR test it with (long)HDS &gt; 0.
        /// </summary>
        IntPtr HDS;
        /// <summary>
        /// COM data source, used when bComDll is true; null means nothing is open.
        /// </summary>
        EConnectProxy.TEDataSet DS;
        /// <summary>
        /// Row cap for the native read loop only; the COM loop reads until EOF without it.
        /// </summary>
        int MaxItems = 1000000;
        /// <summary>
        /// These identifiers serve two roles: quoted, they are column names inside the FILTER text,
        /// and they are also the values kept in SortBy. SpojeniDSID names the data source itself
        /// for CreateDS and TestRecCount.
        /// </summary>
        const string SpojeniDSID = "26567375,10";
        const string SpojeniTypSpojID = "26567377,10";
        const string SpojeniNazevID = "26567393,10";
        const string SpojeniEmailID = "26567379,10";
        const string SpojeniObchPID = "26567425,10";
        const string SpojeniPoznID = "26567381,10";
        const string SpojeniRoleID = "26567439,10";
        const string SpojeniPobockaID = "26567426,10";
        /// <summary>
        /// True while SortAndFillItems rebuilds the list, so lvEmailList_ItemChecked ignores the
        /// check events raised by clearing and adding items.
        /// </summary>
        bool NoCheckedEvent;
        /// <summary>
        /// Rows from the latest load. They are sorted in place by CompareKontakt and copied into
        /// the list, so list index and list position stay in step after each fill.
        /// </summary>
        List<Kontakt> oKontakty;
        /// <summary>
        /// Rows read by the current load; reset before each read and compared with MaxItems in the
        /// native loop.
        /// </summary>
        int ItemsCount;
        /// <summary>
        /// Holds one of the Spojeni…ID constants. SortDir is "asc", "desc" or "" (unsorted), and
        /// both values are saved to settings on close.
        /// </summary>
        string SortBy;
        string SortDir;
        /// <summary>
        /// Set per row in the COM path from GetFieldAccessType; a field whose access type is not 1
        /// is stored as an empty string.
        /// </summary>
        bool SpojeniNazev_isEnabled;
        bool SpojeniEmail_isEnabled;
        bool SpojeniObchP_isEnabled;
        bool SpojeniPozn_isEnabled;
        bool SpojeniRole_isEnabled;
        bool SpojeniPobocka_isEnabled;

        public SelectEmail()
        {
            InitializeComponent();

            // Location comes from the settings binding in InitializeComponent. All five tests are
            // evaluated, and any one true centres the form instead; for example, a saved location
            // of (-10, 50) fails X < 0, so the form opens centred.
            if (this.Location == Point.Empty | this.Location.X > SystemInformation.VirtualScreen.Width | this.Location.Y > SystemInformation.VirtualScreen.Height | this.Location.X < 0 | this.Location.Y < 0)
                this.StartPosition = FormStartPosition.CenterParent;

            oKontakty = new List<Kontakt>();
            // Default sort is by name ascending; SelectEmail_Shown replaces it with the saved sort
            // when one exists.
            this.SortBy = SpojeniNazevID;
            this.SortDir = "asc";
            this.labelItemsCount.Text = "";
        }

        /// <summary>
        /// Returns true when a data source is ready. It needs ConnectQI to succeed, and it returns
        /// at once if HDS is already positive. In the COM path it creates and configures DS only
        /// when DS is null. In the native path it creates the handle and sets the same three
        /// parameters with explicit lengths.
        /// </summary>
        private bool OpenDR()
        {
            bool ret = false;

            if (ThisAddIn.oPlugin.ConnectQI())
            {
                ret = (long)HDS > 0;
                if (!ret)
                {
                    // iErr is passed by ref to each CheckQIError call in this method.
                    int iErr = 1;
                    string AccessType = "dsaViewNonVisible";
                    if (ThisAddIn.oPlugin.bComDll)
                    {
                        if (DS == null)
                        {
                            DS = ThisAddIn.oPlugin.EConnCls.CreateDS(SpojeniDSID);
                            DS.SetParam("GETALL", "1");
                            DS.SetParam("ACCESSTYPE", AccessType);
                            DS.SetParam("CHECKRIGHTS", "1");
                            ret = DS != null;
                        }
                    }
                    else
                    {
                        HDS = ThisAddIn.oPlugin.CheckQIError<IntPtr>(EConnectCls.CreateDS(SpojeniDSID), ref iErr, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", "1".Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", AccessType, AccessType.Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "CHECKRIGHTS", "1", "1".Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                        // In the native path, success is judged only by the handle being positive;
                        // the results of the three DSSetParam calls do not change ret.
                        ret = (long)HDS > 0;
                    }
                }
            }

            // On failure the form closes itself, and SelectEmail_Shown sees false, so it does not
            // press btnLoadQI.
            if (!ret)
            {
                this.Close();
            }

            return ret;
        }

        /// <summary>
        /// Releases whichever kind of source OpenDR created: it closes it, destroys it, then clears
        /// DS or HDS so that a repeated call skips that part. DisconnectQI is called in both modes
        /// even when nothing was open. SelectEmail_FormClosed calls it before saving settings.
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
                if ((long)HDS > 0)
                {
                    int iErr = 1;
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                    HDS = IntPtr.Zero;
                }
            }
            ThisAddIn.oPlugin.DisconnectQI(false, false, false);
        }

        /// <summary>
        /// When nothing is ticked, the highlighted rows are ticked instead. Setting Checked here
        /// raises ItemChecked, which refreshes labelEmails. btnOK_Click sets DialogResult.OK after
        /// this, so the form closes only then.
        /// </summary>
        private void PerformSelectEmail()
        {
            if (this.lvEmailList.CheckedItems.Count == 0)
            {
                // SelectedItems[i].Index maps each highlighted row back to its position in Items
                // so it can be ticked.
                for (int i = 0; i < this.lvEmailList.SelectedItems.Count; i++)
                    this.lvEmailList.Items[this.lvEmailList.SelectedItems[i].Index].Checked = true;
            }
        }

        /// <summary>
        /// Sorts oKontakty, then rebuilds the list in non-virtual mode with one item per contact.
        /// Each item is Nazev plus five subitems in the order Email, ObchPartner, Poznamka, Role,
        /// Pobocka. This order must match the column mapping here, in lvEmailList_ColumnClick and
        /// in lvEmailList_RetrieveVirtualItem.
        /// </summary>
        private void SortAndFillItems()
        {
            this.oKontakty.Sort(this.CompareKontakt);
            // The finally block resets the flag even if filling throws, so later user ticks still
            // refresh labelEmails.
            this.NoCheckedEvent = true;
            try
            {
                // The designer turns VirtualMode on; it is switched off here so Items.Add can be
                // used directly.
                lvEmailList.VirtualMode = false;
                lvEmailList.BeginUpdate();
                lvEmailList.Items.Clear();
                // Sorting None keeps the ListView from reordering items, so the display order is
                // exactly the order CompareKontakt produced.
                lvEmailList.Sorting = SortOrder.None;
                for (int iKontakty = 0; iKontakty < this.oKontakty.Count; iKontakty++)
                {
                    lvEmailList.Items.Add(this.oKontakty[iKontakty].Nazev);
                    lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(this.oKontakty[iKontakty].Email);
                    lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(this.oKontakty[iKontakty].ObchPartner);
                    lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(this.oKontakty[iKontakty].Poznamka);
                    lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(this.oKontakty[iKontakty].Role);
                    lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(this.oKontakty[iKontakty].Pobocka);
                }
                // "desc" gives ▼, "" gives no marker, and any other value gives ▲.
                string sSortPict = this.SortDir == "desc" ? "▼" : this.SortDir == "" ? "" : "▲";
                for (int iCol = 0; iCol < lvEmailList.Columns.Count; iCol++)
                {
                    // Removes an old marker (space plus arrow, two characters) before possibly
                    // adding a new one, so markers never stack. For example, "Email ▲" becomes
                    // "Email", and with SortBy on Email and SortDir "desc" it becomes "Email ▼".
                    if (lvEmailList.Columns[iCol].Text.EndsWith(" ▲") | lvEmailList.Columns[iCol].Text.EndsWith(" ▼"))
                        lvEmailList.Columns[iCol].Text = lvEmailList.Columns[iCol].Text.Substring(0, lvEmailList.Columns[iCol].Text.Length - 2);
                    if (sSortPict != "")
                    {
                        if (iCol == 0 && this.SortBy == SpojeniNazevID || iCol == 1 && this.SortBy == SpojeniEmailID || iCol == 2 && this.SortBy == SpojeniObchPID || iCol == 3 && this.SortBy == SpojeniPoznID || iCol == 4 && this.SortBy == SpojeniRoleID || iCol == 5 && this.SortBy == SpojeniPobockaID)
                            lvEmailList.Columns[iCol].Text = lvEmailList.Columns[iCol].Text + " " + sSortPict;
                    }
                }
                lvEmailList.EndUpdate();
            }
            finally
            {
                this.NoCheckedEvent = false;
            }
            // The count and its caption are shown only when there are rows. labelEmails is cleared
            // because refilling drops every tick.
            labelItemsCount.Text = lvEmailList.Items.Count.ToString();
            labelItemsCount.Visible = lvEmailList.Items.Count > 0;
            labItemsCount.Visible = lvEmailList.Items.Count > 0;
            labelEmails.Text = "";
        }

        /// <summary>
        /// Comparison for List.Sort. With SortDir "" every pair compares equal, so no order is
        /// imposed and List.Sort, being unstable, does not promise to keep the read order. "desc"
        /// negates the result: for Nazev "Adam" against "Bob", CompareTo gives a negative value,
        /// negated to positive, so Bob comes first. An unknown SortBy also yields 0.
        /// </summary>
        private int CompareKontakt(Kontakt a, Kontakt b)
        {
            int ret = 0;
            if (this.SortDir != "")
            {
                switch (this.SortBy)
                {
                    case SpojeniNazevID:
                        ret = a.Nazev.CompareTo(b.Nazev);
                        break;
                    case SpojeniEmailID:
                        ret = a.Email.CompareTo(b.Email);
                        break;
                    case SpojeniObchPID:
                        ret = a.ObchPartner.CompareTo(b.ObchPartner);
                        break;
                    case SpojeniPoznID:
                        ret = a.Poznamka.CompareTo(b.Poznamka);
                        break;
                    case SpojeniRoleID:
                        ret = a.Role.CompareTo(b.Role);
                        break;
                    case SpojeniPobockaID:
                        ret = a.Pobocka.CompareTo(b.Pobocka);
                        break;
                    default:
                        ret = 0;
                        break;
                }
                ret = this.SortDir == "desc" ? -ret : ret;
            }
            return ret;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            PerformSelectEmail();
            // Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Nothing to do here: in the designer this button has DialogResult.Cancel and is the
        /// form's CancelButton, so the dialog closes without this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

        }

        private void SelectEmail_Shown(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.FormIcon;

            // Settings are restored inside a try with an empty catch, so a failure here leaves the
            // defaults in place. The designer sets only four column widths, and this restores all
            // six.
            try
            {
                if (QIOutlookAddIn.Properties.Settings.Default.SelectEmailFormSize != Size.Empty)
                {
                    this.Size = QIOutlookAddIn.Properties.Settings.Default.SelectEmailFormSize;
                }

                this.lvEmailList.Columns[0].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNameWidth;
                this.lvEmailList.Columns[1].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchEmailWidth;
                this.lvEmailList.Columns[2].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchSubjWidth;
                this.lvEmailList.Columns[3].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNoteWidth;
                this.lvEmailList.Columns[4].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchRoleWidth;
                this.lvEmailList.Columns[5].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchPobockaWidth;

                // A saved sort is used only when SortBy is non-empty; SortDir is taken as saved,
                // including "".
                if ((QIOutlookAddIn.Properties.Settings.Default.SelectEmailSortBy != ""))
                {
                    this.SortBy = QIOutlookAddIn.Properties.Settings.Default.SelectEmailSortBy;
                    this.SortDir = QIOutlookAddIn.Properties.Settings.Default.SelectEmailSortDir;
                }
            }
            catch
            {
            }
            labelEmails.Text = "";
            this.oKontakty.Clear();
            // Filling the empty list draws the sort marker on the restored column. Update repaints
            // before OpenDR, which may take time to connect.
            this.SortAndFillItems();
            this.Update();
            // textBoxFilterValue is public, so text placed in it before the form is shown starts a
            // search at once, but only if OpenDR succeeded.
            if (OpenDR() && textBoxFilterValue.Text.Length > 0)
                btnLoadQI.PerformClick();
            this.ActiveControl = textBoxFilterValue;
        }

        /// <summary>
        /// Releases the data source first, then saves size, widths and sort. Save also writes the
        /// form location and the four checkbox states, because they are bound to the same settings
        /// with OnPropertyChanged. Any exception goes to DoException.
        /// </summary>
        private void SelectEmail_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this.CloseDR();
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailFormSize = this.Size;

                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNameWidth = this.lvEmailList.Columns[0].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchEmailWidth = this.lvEmailList.Columns[1].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchSubjWidth = this.lvEmailList.Columns[2].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNoteWidth = this.lvEmailList.Columns[3].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchRoleWidth = this.lvEmailList.Columns[4].Width;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailchPobockaWidth = this.lvEmailList.Columns[5].Width;

                QIOutlookAddIn.Properties.Settings.Default.SelectEmailSortBy = this.SortBy;
                QIOutlookAddIn.Properties.Settings.Default.SelectEmailSortDir = this.SortDir;

                QIOutlookAddIn.Properties.Settings.Default.Save();
                this.lvEmailList.Items.Clear();
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex, "", false);
            }
        }

        private void lvEmailList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking a row acts as OK, so the row under the pointer is usually both
            // highlighted and, through PerformSelectEmail, ticked.
            btnOK.PerformClick();
        }

        private void lvEmailList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // While the list has focus, lvEmailList_Enter has cleared AcceptButton, so Enter
            // (character 13) reaches here and acts as OK instead of pressing btnLoadQI.
            if (e.KeyChar == 13)
                btnOK.PerformClick();
        }

        private void btnLoadQI_Click(object sender, EventArgs e)
        {
            string FilterStr = "";
            int iRetErr = 1;
            int iNazev = 1;
            int iEmail = 1;
            int iObchP = 1;
            int iPoznamka = 1;
            int iRole = 1;
            int iPobocka = 1;
            // Buffers of 200 characters, reused for every row in the native path. After each
            // CheckQIError call, the matching i… variable is used as the length taken from its
            // buffer.
            System.Text.StringBuilder oNazev = new System.Text.StringBuilder(200);
            System.Text.StringBuilder oEmail = new System.Text.StringBuilder(200);
            System.Text.StringBuilder oObchP = new System.Text.StringBuilder(200);
            System.Text.StringBuilder oPozn = new System.Text.StringBuilder(200);
            System.Text.StringBuilder oRole = new System.Text.StringBuilder(200);
            System.Text.StringBuilder oPobocka = new System.Text.StringBuilder(200);

            try
            {
                // Without a QI connection the user is warned and nothing is read.
                if (!ThisAddIn.oPlugin.QIConnected)
                {
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Builds one LIKE condition per ticked checkbox, joined with "or", with the text
                // wrapped in %…%. Role has no checkbox, so it is never searched. For example, with
                // text "nov" and only Nazev and Email ticked, the result is two LIKE clauses on
                // those two columns joined by " or ".
                if (textBoxFilterValue.Text != "")
                {
                    if (checkBoxNazev.Checked)
                        FilterStr += (FilterStr != "" ? " or " : "") + "\"" + SpojeniNazevID + "\" like " + "'%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                    if (checkBoxEmail.Checked)
                        FilterStr += (FilterStr != "" ? " or " : "") + "\"" + SpojeniEmailID + "\" like " + "'%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                    if (checkBoxObchPartner.Checked)
                        FilterStr += (FilterStr != "" ? " or " : "") + "\"" + SpojeniObchPID + "\" like " + "'%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                    if (checkBoxPoznamka.Checked)
                        FilterStr += (FilterStr != "" ? " or " : "") + "\"" + SpojeniPoznID + "\" like " + "'%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                    if (checkBoxPobocka.Checked)
                        FilterStr += (FilterStr != "" ? " or " : "") + "\"" + SpojeniPobockaID + "\" like " + "'%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                }

                // An empty filter, caused by empty text or no ticked box, shows a message and
                // leaves the current list untouched.
                if (FilterStr != "")
                {
                    // Limits the rows to connection type 'e-mail' and puts the OR group in
                    // parentheses so the "and" applies to the whole group.
                    FilterStr = "\"" + SpojeniTypSpojID + "\" = 'e-mail'" + (FilterStr != "" ? " and " + "(" + FilterStr + ")" : "");
                    // Old results are dropped only once a usable filter exists.
                    this.oKontakty.Clear();
                    ItemsCount = 0;
                    double T0;

                    if (ThisAddIn.oPlugin.bComDll)
                    {
                        // The source is closed first so the new FILTER takes effect on the next
                        // Open.
                        if (DS.Active())
                            DS.Close();
                        DS.SetParam("FILTER", FilterStr);
                        // The row count is tested before opening; when too many rows match, only a
                        // message is shown and oKontakty stays empty.
                        if (!ThisAddIn.oPlugin.TestRecCount(DS, SpojeniDSID, FilterStr, HDS))
                        {
                            MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            DS.Open();
                            while (!DS.EOF())
                            {
                                ItemsCount++;
                                // Access types are read again for every row, and only type 1
                                // fields are read through QIStrings.IsNull.
                                this.SpojeniNazev_isEnabled = DS.GetFieldAccessType(SpojeniNazevID) == 1;
                                this.SpojeniEmail_isEnabled = DS.GetFieldAccessType(SpojeniEmailID) == 1;
                                this.SpojeniObchP_isEnabled = DS.GetFieldAccessType(SpojeniObchPID) == 1;
                                this.SpojeniPozn_isEnabled = DS.GetFieldAccessType(SpojeniPoznID) == 1;
                                this.SpojeniRole_isEnabled = DS.GetFieldAccessType(SpojeniRoleID) == 1;
                                this.SpojeniPobocka_isEnabled = DS.GetFieldAccessType(SpojeniPobockaID) == 1;
                                Kontakt oKon = new Kontakt();
                                oKon.Nazev = (this.SpojeniNazev_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniNazevID)) : "");
                                oKon.Email = (this.SpojeniEmail_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniEmailID)) : "");
                                oKon.ObchPartner = (this.SpojeniObchP_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniObchPID)) : "");
                                oKon.Poznamka = (this.SpojeniPozn_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniPoznID)) : "");
                                oKon.Role = (this.SpojeniRole_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniRoleID)) : "");
                                oKon.Pobocka = (this.SpojeniPobocka_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(SpojeniPobockaID)) : "");
                                this.oKontakty.Add(oKon);
                                DS.Next();
                            }
                        }
                    }
                    else
                    {
                        // The native path closes the handle if it is active, sets FILTER, then
                        // opens it. Each step goes through CheckQIError, and a negative result
                        // skips the rest.
                        if (EConnectCls.DSActive(HDS) == 1)
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iRetErr, ThisAddIn.TypHlas.Dlg);
                        if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", FilterStr, FilterStr.Length), ref iRetErr, ThisAddIn.TypHlas.Dlg) >= 0)
                        {
                            T0 = System.DateTime.Now.TimeOfDay.TotalSeconds;
                            if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref iRetErr, ThisAddIn.TypHlas.Dlg) >= 0)
                            {
                                double T1 = System.DateTime.Now.TimeOfDay.TotalSeconds - T0;
                                int Rec = EConnectCls.DSRecordCount(HDS);
                                // Unlike the COM path, the count is checked after opening; more
                                // than 500 rows shows a message and reads nothing.
                                if (Rec > 500)
                                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                {
                                    T0 = System.DateTime.Now.TimeOfDay.TotalSeconds;
                                    // Reading continues while DSEOF's result is 0 and fewer than
                                    // MaxItems rows have been read.
                                    while (ItemsCount < MaxItems && ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(HDS), ref iRetErr, ThisAddIn.TypHlas.Dlg) == 0)
                                    {
                                        ItemsCount++;
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniNazevID, oNazev, oNazev.Capacity), ref iNazev, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniEmailID, oEmail, oEmail.Capacity), ref iEmail, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniObchPID, oObchP, oObchP.Capacity), ref iObchP, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniPoznID, oPozn, oPozn.Capacity), ref iPoznamka, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniRoleID, oRole, oRole.Capacity), ref iRole, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, SpojeniPobockaID, oPobocka, oPobocka.Capacity), ref iPobocka, ThisAddIn.TypHlas.Dlg);
                                        Kontakt oKon = new Kontakt();
                                        oKon.Nazev = oNazev.ToString(0, iNazev);
                                        oKon.Email = oEmail.ToString(0, iEmail);
                                        oKon.ObchPartner = oObchP.ToString(0, iObchP);
                                        oKon.Poznamka = oPozn.ToString(0, iPoznamka);
                                        oKon.Role = oRole.ToString(0, iRole);
                                        oKon.Pobocka = oPobocka.ToString(0, iPobocka);
                                        this.oKontakty.Add(oKon);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(HDS), ref iRetErr, ThisAddIn.TypHlas.Dlg);
                                    }
                                    double T3 = System.DateTime.Now.TimeOfDay.TotalSeconds - T0;
                                }
                            }
                        }
                    }
                    T0 = System.DateTime.Now.TimeOfDay.TotalSeconds;
                    // Runs even after a "too many rows" message, so the list then shows empty,
                    // since oKontakty was cleared above.
                    this.SortAndFillItems();
                    double T4 = System.DateTime.Now.TimeOfDay.TotalSeconds - T0;
                }
                else
                {
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                return;
            }
            catch (Exception ex)
            {
                // On an exception oKontakty may hold part of the rows, which are not shown until
                // the next fill.
                ThisAddIn.DoException(ex, "", false);
            }
        }

        /// <summary>
        /// Rebuilds labelEmails from every ticked row's second column (Email), joined with ';';
        /// ticked values A and B give "A;B". It is skipped while NoCheckedEvent is set, and any
        /// error leaves the label as it was.
        /// </summary>
        private void lvEmailList_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (this.NoCheckedEvent)
                return;
            string sSel = "";
            try
            {
                for (int i = 0; i < this.lvEmailList.CheckedItems.Count; i++)
                {
                    sSel = sSel + (sSel != "" ? ";" : "") + this.lvEmailList.CheckedItems[i].SubItems[1].Text;
                }
                this.labelEmails.Text = sSel;
            }
            catch
            {
                return;
            }
        }

        private void lvEmailList_Enter(object sender, EventArgs e)
        {
            // With the list focused, Enter must reach lvEmailList_KeyPress rather than press
            // btnLoadQI; lvEmailList_Leave restores the default.
            this.AcceptButton = null;
        }

        private void lvEmailList_Leave(object sender, EventArgs e)
        {

            this.AcceptButton = btnLoadQI;
        }

        private void lvEmailList_DoubleClick(object sender, EventArgs e)
        {
        }

        private void lvEmailList_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Maps the clicked column to its field, then changes the sort state. Clicking the sorted
        /// column again cycles "asc" to "desc" to "" (unsorted) and back to "asc". Clicking another
        /// column starts at "asc". For example, three clicks on Email give ▲, then ▼, then no
        /// marker. Each click refills the list, which drops all ticks.
        /// </summary>
        private void lvEmailList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            string SortField;
            if (sender is ListView && sender == lvEmailList)
            {
                ColumnHeader oCH = lvEmailList.Columns[e.Column];
                switch (oCH.Index)
                {
                    case 0:
                        SortField = SpojeniNazevID;
                        break;
                    case 1:
                        SortField = SpojeniEmailID;
                        break;
                    case 2:
                        SortField = SpojeniObchPID;
                        break;
                    case 3:
                        SortField = SpojeniPoznID;
                        break;
                    case 4:
                        SortField = SpojeniRoleID;
                        break;
                    case 5:
                        SortField = SpojeniPobockaID;
                        break;
                    // An index outside 0–5 falls back to sorting by name.
                    default:
                        SortField = SpojeniNazevID;
                        break;
                }
                if (SortField == SortBy)
                    SortDir = this.SortDir == "desc" ? "" : this.SortDir == "asc" ? "desc" : "asc";
                else
                {
                    SortBy = SortField;
                    SortDir = "asc";
                }
                SortAndFillItems();
            }
        }

        /// <summary>
        /// Supplies rows from oKontakty while the list is in virtual mode. It creates the item with
        /// one empty subitem per extra column, then fills each column by index in the same order
        /// SortAndFillItems uses. Indices at or beyond oKontakty.Count are left unfilled.
        /// </summary>
        private void lvEmailList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (e.ItemIndex < oKontakty.Count)
            {
                if (e.Item == null)
                {
                    e.Item = new ListViewItem(oKontakty[e.ItemIndex].Nazev);
                    for (int i = 1; i < lvEmailList.Columns.Count; i++)
                        e.Item.SubItems.Add("");
                }
                else
                    e.Item.Text = oKontakty[e.ItemIndex].Nazev;
                for (int i = 1; i < lvEmailList.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Email;
                            break;
                        case 2:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].ObchPartner;
                            break;
                        case 3:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Poznamka;
                            break;
                        case 4:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Role;
                            break;
                        case 5:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Pobocka;
                            break;
                    }
                }
            }
        }

        private void SelectEmail_Load(object sender, EventArgs e)
        {

        }
    }
}
