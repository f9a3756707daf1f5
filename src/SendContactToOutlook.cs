/*
 * Lets the user search contacts in a QI data set, tick some of them and hand their IDs to the
 * add-in's QI synchronization. When shown, the form restores its size, column widths and sort from
 * settings, then opens one contact data set that stays open until the form closes. That data set
 * is either a COM object or a native handle, depending on ThisAddIn.oPlugin.bComDll. Each Load
 * click filters it by the typed text, copies the rows into oKontakty, and SortAndFillItems sorts
 * them and rebuilds the list. OK writes the checked IDs into a second, short-lived data set and
 * starts synchronization; closing releases the data set, disconnects and saves layout and sort.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QIOutlookAddIn.Properties;

namespace QIOutlookAddIn
{
    public partial class SendContactToOutlook : Form
    {
        /// <summary>
        /// Native handle of the contact data set, used when bComDll is false. A value that is not
        /// above zero when cast to long means no data set is open, which OpenDR and CloseDR both
        /// test.
        /// </summary>
        IntPtr HDS;
        /// <summary>
        /// COM data set used instead of HDS when bComDll is true; null means none is open.
        /// </summary>
        EConnectProxy.TEDataSet DS;

        /// <summary>
        /// The data set that OpenDR opens and btnLoadQI_Click filters.
        /// </summary>
        const string KontaktyDSID = "12540862,10";
        /// <summary>
        /// Each field ID below serves as a column name in the FILTER expression, as the name passed
        /// to GetFieldValue, or as a SortBy value that CompareKontakt and the header arrows switch
        /// on.
        /// </summary>
        const string KontaktyTitulPredID = "12540866,10";
        const string KontaktyTitulZaID = "12540867,10";
        /// <summary>
        /// Used only in the filter, when cbContactInfo is checked; it is not read into Subjekt and
        /// is not shown.
        /// </summary>
        const string KontaktyKodSpojeniID = "12541004,10";
        const string KontaktyNazevID = "12540981,10";
        const string KontaktyMestoID = "12540932,10";
        const string KontaktyNarozeniID = "12540870,10";
        /// <summary>
        /// The data set that btnOK_Click opens empty, inserting one row per checked contact.
        /// </summary>
        const string SubjectBindingDSID = "7769646,10";

        /// <summary>
        /// Caps the rows read per load in the native-handle loop; the COM loop reads until EOF.
        /// </summary>
        private int MaxItems = 1000000;
        /// <summary>
        /// Rows of the last load, kept in displayed order after SortAndFillItems, so list row i
        /// corresponds to element i.
        /// </summary>
        List<Subjekt> oKontakty;
        /// <summary>
        /// Rows read in the last load; reset to 0 before each load.
        /// </summary>
        int ItemsCount;
        /// <summary>
        /// Holds one of the Kontakty field-ID constants. SortDir is "asc", "desc" or "" (no sort),
        /// and lvEmailList_ColumnClick cycles it.
        /// </summary>
        string SortBy;
        string SortDir;

        /// <summary>
        /// InitializeComponent has already set Location from the saved SelectEmailFormLocation
        /// setting, which the check below relies on.
        /// </summary>
        public SendContactToOutlook()
        {
            InitializeComponent();
            // A saved position that is empty, negative, or beyond the virtual screen's width or
            // height would put the window off screen. In that case, for example (-5, 100), the
            // form is centered on its parent instead.
            if (Location == Point.Empty || Location.X > SystemInformation.VirtualScreen.Width || Location.Y > SystemInformation.VirtualScreen.Height
                || Location.X < 0 || Location.Y < 0) StartPosition = FormStartPosition.CenterParent;
            oKontakty = new List<Subjekt>();
            // The sort is ascending by name until SelectEmail_Shown loads a saved sort.
            SortBy = KontaktyNazevID;
            SortDir = "asc";
            // Blank until the first fill sets the count.
            labelItemsCount.Text = "";
        }

        /// <summary>
        /// Opens the contact data set for this form. It returns true if the set is already open or
        /// was just created. Otherwise it returns false and closes the form, which runs
        /// SelectEmail_FormClosed and CloseDR.
        /// </summary>
        private bool OpenDR()
        {
            bool result = false;

            if (ThisAddIn.oPlugin.ConnectQI())
            {
                // An existing native handle counts as open, so repeated calls do not create a
                // second data set.
                result = (long)HDS > 0;
                if (!result)
                {
                    string sAccessType = "dsaViewNonVisible";
                    // Current local time in invariant culture, to the millisecond, passed as
                    // TIMEWHERE.
                    string sTimeWhere = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    if (ThisAddIn.oPlugin.bComDll)
                    {
                        // The COM data set is created only while DS is null.
                        if (DS == null)
                        {
                            DS = ThisAddIn.oPlugin.EConnCls.CreateDS(KontaktyDSID);
                            DS.SetParam("GETALL", "1");
                            DS.SetParam("ACCESSTYPE", sAccessType);
                            DS.SetParam("TIMEWHERE", sTimeWhere);
                            result = DS != null;
                        }
                    }
                    else
                    {
                        // Each wrapper call shares iErr by ref and ThisAddIn.TypHlas.Dlg; the
                        // create call's return value is kept as the handle.
                        int iErr = 1;
                        HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(KontaktyDSID), ref iErr, ThisAddIn.TypHlas.Dlg);
                        // The last argument is the value's length: 1 for "1", Length for the
                        // others.
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", 1), ref iErr, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", sAccessType, sAccessType.Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "TIMEWHERE", sTimeWhere, sTimeWhere.Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                        // A handle that is not positive makes OpenDR report failure.
                        result = (long)HDS > 0;
                    }
                }
            }
            // With no data set available, the form closes itself; FormClosed then still runs
            // CloseDR and DisconnectQI.
            if (!result) { Close(); }
            return result;
        }

        /// <summary>
        /// Releases whichever data set OpenDR created and resets DS to null or HDS to IntPtr.Zero,
        /// so a second call skips the release. DisconnectQI is called every time, even when nothing
        /// was open.
        /// </summary>
        private void CloseDR()
        {
            int iErr = 1;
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
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                    HDS = IntPtr.Zero;
                }
            }
            ThisAddIn.oPlugin.DisconnectQI(false, false,false);
        }



        /// <summary>
        /// When nothing is ticked, the selected rows are checked and become the choice, so a
        /// double-click or Enter on a highlighted row picks it. Rows are reached through Items,
        /// which needs the non-virtual mode that SortAndFillItems sets.
        /// </summary>
        private void PerformSelectEmail()
        {
            if (lvEmailList.CheckedItems.Count == 0)
            {
                for (int i = 0; i < lvEmailList.SelectedItems.Count; i++) lvEmailList.Items[lvEmailList.SelectedItems[i].Index].Checked = true;
            }
        }

        /// <summary>
        /// Sorts oKontakty with CompareKontakt and rebuilds every row from it, then moves the
        /// header arrow and updates the count labels.
        /// </summary>
        private void SortAndFillItems()
        {
            oKontakty.Sort(CompareKontakt);
            // Virtual mode is turned off because a ListView in virtual mode throws on Items.Add.
            lvEmailList.VirtualMode = false;
            lvEmailList.BeginUpdate();
            lvEmailList.Items.Clear();
            // The control's own sorting is off, so rows keep oKontakty's order.
            lvEmailList.Sorting = SortOrder.None;
            for (int i = 0; i < oKontakty.Count; i++)
            {
                lvEmailList.Items.Add(oKontakty[i].TitulPred);
                lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(oKontakty[i].Nazev);
                lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(oKontakty[i].TitulZa);
                lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(oKontakty[i].Mesto);
                lvEmailList.Items[lvEmailList.Items.Count - 1].SubItems.Add(oKontakty[i].Narozeni);
                // Tag holds the "ic,u" ID string that btnOK_Click reads back.
                lvEmailList.Items[lvEmailList.Items.Count - 1].Tag = oKontakty[i].ID;
            }
            // "desc" gives ▼, "" gives no mark, and any other value, normally "asc", gives ▲.
            string sSortType = (SortDir == "desc" ? "▼" : (SortDir == "" ? "" : "▲"));
            for (int i = 0; i < lvEmailList.Columns.Count; i++)
            {
                //Odstranění předchozích přídavků
                if (lvEmailList.Columns[i].Text.EndsWith(" ▲") || lvEmailList.Columns[i].Text.EndsWith(" ▼"))
                    lvEmailList.Columns[i].Text = lvEmailList.Columns[i].Text.Substring(0, lvEmailList.Columns[i].Text.Length - 2);
                //Přidat nový
                if (sSortType != "")
                {
                    // Columns 0–4 map to TitulPred, Nazev, TitulZa, Mesto and Narozeni, the same
                    // order lvEmailList_ColumnClick uses. For example, SortBy = KontaktyMestoID
                    // with "asc" appends " ▲" to the fourth header after any old mark is stripped.
                    if ((i == 0 && SortBy == KontaktyTitulPredID) ||
                        (i == 1 && SortBy == KontaktyNazevID) || 
                        (i == 2 && SortBy == KontaktyTitulZaID) || 
                        (i == 3 && SortBy == KontaktyMestoID) || 
                        (i == 4 && SortBy == KontaktyNarozeniID)) { lvEmailList.Columns[i].Text = lvEmailList.Columns[i].Text + " " + sSortType; }
                }
            }
            lvEmailList.EndUpdate();
            labelItemsCount.Text = lvEmailList.Items.Count.ToString();
            // Both count labels are hidden when the list is empty.
            labelItemsCount.Visible = labItemsCount.Visible = (lvEmailList.Items.Count > 0);
        }


        /// <summary>
        /// Compares two contacts on the field named by SortBy with string CompareTo, negating the
        /// result for "desc". When SortDir is "" or SortBy matches no field, every pair compares
        /// equal; because List.Sort is not stable, the previous row order is then not guaranteed.
        /// </summary>
        private int CompareKontakt(Subjekt a, Subjekt b)
        {
            int ret = 0;
            if (SortDir != "")
            {
                switch (SortBy)
                {
                    case KontaktyTitulPredID:
                        ret = a.TitulPred.CompareTo(b.TitulPred);
                        break;
                    case KontaktyTitulZaID:
                        ret = a.TitulZa.CompareTo(b.TitulZa);
                        break;
                    case KontaktyNazevID:
                        ret = a.Nazev.CompareTo(b.Nazev);
                        break;
                    case KontaktyMestoID:
                        ret = a.Mesto.CompareTo(b.Mesto);
                        break;
                    case KontaktyNarozeniID:
                        ret = a.Narozeni.CompareTo(b.Narozeni);
                        break;
                    default:
                        ret = 0;
                        break;
                }
                // For example, "Brno" against "Praha" is negative when ascending and positive when
                // descending.
                ret = SortDir == "desc" ? -ret : ret;
            }
            return ret;

        }

        /// <summary>
        /// Writes each checked contact's ID as a row of a local SubjectBindingDSID data set, then
        /// passes the joined IDs to DoQISynchronization.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string sID = "";
            string vybrano = "";
            // Full access is requested here, whereas OpenDR asks for view access.
            string sAccessType = "dsaFullNonVisible";

            PerformSelectEmail();
            if (lvEmailList.CheckedItems.Count > 0)
            {
                if (ThisAddIn.oPlugin.ConnectQI())
                {
                    try
                    {
                        if (ThisAddIn.oPlugin.bComDll)
                        {
                            // This local DS shadows the field, so the contact data set from OpenDR
                            // is left as it is.
                            EConnectProxy.TEDataSet DS = ThisAddIn.oPlugin.EConnCls.CreateDS(SubjectBindingDSID);
                            try
                            {
                                DS.SetParam("ACCESSTYPE", sAccessType);
                                DS.SetParam("NOMACROS", "0");
                                DS.SetParam("CHECKRIGHTS", "1");
                                // Opened empty; each checked contact then becomes one Insert, two
                                // field values and a Post.
                                DS.OpenEmpty();
                                for (int i = 0; i < lvEmailList.CheckedItems.Count; i++)
                                {
                                    sID = (string)lvEmailList.CheckedItems[i].Tag;
                                    // Each ID gets a leading ";": IDs "5,1" and "7,2" give
                                    // ";5,1;7,2", which the Remove below turns into "5,1;7,2".
                                    vybrano += ";" + sID;
                                    DS.Insert();
                                    // Both ic_b and u_b come from the same ID string, through
                                    // QIStrings.LByID and RByID.
                                    DS.SetFieldANSIValue("ic_b", QIStrings.LByID(sID));
                                    DS.SetFieldANSIValue("u_b", QIStrings.RByID(sID));
                                    DS.Post();
                                }
                            }
                            finally
                            {
                                // The finally releases the data set even if an insert or post
                                // throws.
                                DS.Close();
                                DS.DestroyDS();
                                DS = null;
                            }
                        }

                        else
                        {
                            int iErr = 1;
                            // Local handle that shadows the field of the same name.
                            IntPtr HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(SubjectBindingDSID), ref iErr, ThisAddIn.TypHlas.Dlg);
                            if ((long)HDS > 0)
                            {
                                try
                                {
                                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", sAccessType, sAccessType.Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "CHECKRIGHTS", "1", 1), ref iErr, ThisAddIn.TypHlas.Dlg);
                                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "NOMACROS", "0", 1), ref iErr, ThisAddIn.TypHlas.Dlg);

                                    // Rows are inserted only if the open-empty wrapper returned a
                                    // non-negative value.
                                    if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpenEmpty(HDS), ref iErr, ThisAddIn.TypHlas.Dlg) >= 0)
                                    {
                                        for (int i = 0; i < lvEmailList.CheckedItems.Count; i++)
                                        {
                                            sID = (string)lvEmailList.CheckedItems[i].Tag;
                                            vybrano += ";" + sID;
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSInsert(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetFieldANSIValue(HDS, "ic_b", QIStrings.LByID(sID), QIStrings.LByID(sID).Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetFieldANSIValue(HDS, "u_b", QIStrings.RByID(sID), QIStrings.RByID(sID).Length), ref iErr, ThisAddIn.TypHlas.Dlg);
                                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSPost(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                                        }
                                    }
                                }
                                finally
                                {
                                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                                    ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                                    HDS = IntPtr.Zero;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Disconnects whether or not the inserts succeeded.
                        ThisAddIn.oPlugin.DisconnectQI(false, false, false);
                    }
                }
                // Drops the leading semicolon. Only the contacts bound here are synced; with none
                // bound (the connect failed) there is nothing to sync.
                if (vybrano != "") ThisAddIn.oPlugin.DoQISynchronization(false, "2", "1", "", "", vybrano.Remove(0, 1));
            }
            // Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Needs no code: the designer gives btnCancel DialogResult.Cancel and makes it the
        /// CancelButton, so a click or Escape closes the dialog.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Restores the saved layout and sort, paints the empty list and opens the data set. If a
        /// caller has put text into the public textBoxFilterValue, matching contacts are loaded at
        /// once.
        /// </summary>
        private void SelectEmail_Shown(object sender, EventArgs e)
        {
            this.Icon = Resources.FormIcon;
            // Failures while reading the settings are ignored, leaving the designer defaults and
            // the constructor's sort.
            try
            {
                //Rozměr a umístění
                if (Properties.Settings.Default.SelectContactFormSize != Size.Empty)
                    this.Size = Properties.Settings.Default.SelectContactFormSize;

                // These widths override the ones the designer bound from the SelectEmail settings.
                lvEmailList.Columns[0].Width = QIOutlookAddIn.Properties.Settings.Default.SelectContactchTitulPredWidth;
                lvEmailList.Columns[1].Width = QIOutlookAddIn.Properties.Settings.Default.SelectContactchNazevWidth;
                lvEmailList.Columns[2].Width = QIOutlookAddIn.Properties.Settings.Default.SelectContactchTitulZaWidth;
                lvEmailList.Columns[3].Width = QIOutlookAddIn.Properties.Settings.Default.SelectContactchMestoWidth;
                lvEmailList.Columns[4].Width = QIOutlookAddIn.Properties.Settings.Default.SelectEmailchNarozeniWidth;


                //Třídění
                if (QIOutlookAddIn.Properties.Settings.Default.SelectContactSortBy != "")
                {
                    // The sort is taken only when a saved column exists; the saved SortDir may be
                    // "", which shows no arrow.
                    SortBy = QIOutlookAddIn.Properties.Settings.Default.SelectContactSortBy;
                    SortDir = QIOutlookAddIn.Properties.Settings.Default.SelectContactSortDir;
                }
            }
            catch { }
            //Naplnit seznam
            oKontakty.Clear();
            // Filling from the empty list turns off virtual mode, draws the sort arrow and hides
            // the count labels.
            SortAndFillItems();
            // Paints the form now, before OpenDR runs.
            this.Update();
            //Napojit se na databázi

            if (OpenDR())
            {
                // If OpenDR failed the form is already closing, so no load is tried.
                if (textBoxFilterValue.Text.Length > 0) btnLoadQI.PerformClick();
            }
            // Focus goes to the filter box, so Enter clicks btnLoadQI, the AcceptButton.
            this.ActiveControl = this.textBoxFilterValue;
        }

        /// <summary>
        /// Releases the data set first, then saves size, column widths and sort for the next
        /// SelectEmail_Shown. Any exception is passed to ThisAddIn.DoException rather than thrown.
        /// </summary>
        private void SelectEmail_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                CloseDR();
                //Uložení aktuálního nastavení
                Properties.Settings.Default.SelectContactFormSize = this.Size;

                // Widths are stored in the same settings that SelectEmail_Shown reads, keeping the
                // fifth column on SelectEmailchNarozeniWidth.
                Properties.Settings.Default.SelectContactchTitulPredWidth = lvEmailList.Columns[0].Width;
                Properties.Settings.Default.SelectContactchNazevWidth = lvEmailList.Columns[1].Width;
                Properties.Settings.Default.SelectContactchTitulZaWidth = lvEmailList.Columns[2].Width;
                Properties.Settings.Default.SelectContactchMestoWidth= lvEmailList.Columns[3].Width;
                Properties.Settings.Default.SelectEmailchNarozeniWidth= lvEmailList.Columns[4].Width;

                //Třídění
                Properties.Settings.Default.SelectContactSortBy = SortBy;
                Properties.Settings.Default.SelectContactSortDir = SortDir;
                Properties.Settings.Default.Save();
                // Uvolnění paměti
                lvEmailList.Items.Clear();
            }
            catch(Exception ex) { ThisAddIn.DoException(ex, "", false); }
        }



        /// <summary>
        /// The double-click goes through btnOK_Click, where PerformSelectEmail turns the
        /// highlighted row into the choice.
        /// </summary>
        private void lvEmailList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnOK.PerformClick();
        }

        private void lvEmailList_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter. It arrives here because lvEmailList_Enter clears AcceptButton
            // while the list has focus.
            if (e.KeyChar == (Char)13)
            {
                btnOK.PerformClick();
            }
        }

        // Možnost omezení výsledku podle chceckboxů.
        private void btnLoadQI_Click(object sender, EventArgs e)
        {
            string sFilter = "";
            int iErr = 1;
            int iICN = 1;
            int iUDN = 1;
            int iTitulPredN = 1;
            int iTitulZaN = 1;
            int iNazevN = 1;
            int iMestoN = 1;
            int iNarozeniN = 1;
            // Native reads fill these buffers, 20 characters for ic and u and 200 for text fields.
            // Each field's ref counter, such as iICN, is then used as the count of characters
            // taken from its buffer.
            StringBuilder sbICN = new StringBuilder(20);
            StringBuilder sbUDN = new StringBuilder(20);
            StringBuilder sbTitulPredN = new StringBuilder(200);
            StringBuilder sbTitulZaN = new StringBuilder(200);
            StringBuilder sbNazevN = new StringBuilder(200);
            StringBuilder sbMestoN = new StringBuilder(200);
            StringBuilder sbNarozeniN = new StringBuilder(200);

            try
            {
                // Checks only the QIConnected flag and does not reconnect.
                if (!ThisAddIn.oPlugin.QIConnected) MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                {

                    if (textBoxFilterValue.Text != "")
                    {
                        // The name and contact-code conditions are joined with "or". Each is a
                        // like match with the text, after QIStrings.CheckFilterStr, between %
                        // wildcards. For example, "nov" with both boxes checked gives the Nazev
                        // field like '%nov%' or the KodSpojeni field like '%nov%'.
                        if (checkBoxNazev.Checked) sFilter += (sFilter != "" ? " or " : "") + "\"" + KontaktyNazevID + "\" like '%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";
                        if (cbContactInfo.Checked) sFilter += (sFilter != "" ? " or " : "") + "\"" + KontaktyKodSpojeniID + "\" like '%" + QIStrings.CheckFilterStr(textBoxFilterValue.Text) + "%'";

                    }
                    // An empty filter, meaning no text or neither box checked, shows a warning and
                    // leaves the list as it is.
                    if (sFilter != "")
                    {
                        oKontakty.Clear();
                        int QINumberOfRecords;
                        ItemsCount = 0;
                        if (ThisAddIn.oPlugin.bComDll)
                        {
                            // The data set is closed before FILTER changes and then reopened with
                            // the new filter.
                            if (DS.Active()) DS.Close();
                            DS.SetParam("FILTER", sFilter);
                            DS.SetParam("NOMACROS", "0");
                            DS.Open();
                            QINumberOfRecords = DS.RecordCount();
                            while (!DS.EOF())
                            {
                                ItemsCount++;
                                Subjekt oSubjekt = new Subjekt();
                                // The ID is "ic,u", the form btnOK_Click reads from each row's
                                // Tag.
                                oSubjekt.ID = string.Format("{0},{1}",DS.GetFieldValue("ic"), DS.GetFieldValue("u"));
                                // Each field value goes through QIStrings.IsNull before it is
                                // stored.
                                oSubjekt.TitulPred = QIStrings.IsNull(DS.GetFieldValue(KontaktyTitulPredID));
                                oSubjekt.TitulZa = QIStrings.IsNull(DS.GetFieldValue(KontaktyTitulZaID));
                                oSubjekt.Nazev = QIStrings.IsNull(DS.GetFieldValue(KontaktyNazevID));
                                oSubjekt.Mesto = QIStrings.IsNull(DS.GetFieldValue(KontaktyMestoID));
                                oSubjekt.Narozeni = QIStrings.IsNull(DS.GetFieldValue(KontaktyNarozeniID));
                                oKontakty.Add(oSubjekt);
                                DS.Next();
                            }
                            DS.Close();
                        }
                        else
                        {
                            // An open data set, where DSActive returns 1, is closed before its
                            // filter changes.
                            if (EConnectCls.DSActive(HDS) == 1)
                            {
                                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                            }
                            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "NOMACROS", "0", 1), ref iErr, ThisAddIn.TypHlas.Dlg);
                            // Opening happens only if setting FILTER succeeded, and reading only
                            // if opening succeeded. On failure oKontakty stays empty and the list
                            // is cleared.
                            if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", sFilter, sFilter.Length), ref iErr, ThisAddIn.TypHlas.Dlg) >= 0)
                            {
                                if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref iErr, ThisAddIn.TypHlas.Dlg) >= 0)
                                {
                                    QINumberOfRecords = EConnectCls.DSRecordCount(HDS);
                                    // Reads until DSEOF returns non-zero or MaxItems rows have
                                    // been read.
                                    while ((ItemsCount < MaxItems) && (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(HDS), ref iErr, ThisAddIn.TypHlas.Dlg) == 0))
                                    {
                                        ItemsCount++;
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "ic", sbICN, sbICN.Capacity), ref iICN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "u", sbUDN, sbUDN.Capacity), ref iUDN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, KontaktyTitulPredID, sbTitulPredN, sbTitulPredN.Capacity), ref iTitulPredN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, KontaktyTitulZaID, sbTitulZaN, sbTitulZaN.Capacity), ref iTitulZaN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, KontaktyNazevID, sbNazevN, sbNazevN.Capacity), ref iNazevN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, KontaktyMestoID, sbMestoN, sbMestoN.Capacity), ref iMestoN, ThisAddIn.TypHlas.Dlg);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, KontaktyNarozeniID, sbNarozeniN, sbNarozeniN.Capacity), ref iNarozeniN, ThisAddIn.TypHlas.Dlg);
                                        Subjekt oSubjekt = new Subjekt();
                                        // The buffers are reused for every row, so only the
                                        // counted characters are taken; without the count, stale
                                        // text from a longer earlier value could remain.
                                        oSubjekt.ID = string.Format("{0},{1}", sbICN.ToString(0, iICN), sbUDN.ToString(0, iUDN));
                                        oSubjekt.TitulPred = sbTitulPredN.ToString(0, iTitulPredN);
                                        oSubjekt.TitulZa = sbTitulZaN.ToString(0, iTitulZaN);
                                        oSubjekt.Nazev = sbNazevN.ToString(0, iNazevN);
                                        oSubjekt.Mesto = sbMestoN.ToString(0, iMestoN);
                                        oSubjekt.Narozeni = sbNarozeniN.ToString(0, iNarozeniN);
                                        oKontakty.Add(oSubjekt);
                                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(HDS), ref iErr, ThisAddIn.TypHlas.Dlg);
                                    }
                                }
                            }
                        }
                        // The list is rebuilt whenever a non-empty filter was applied, even when
                        // no rows came back.
                        SortAndFillItems();
                    }
                    else MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch(Exception ex) { ThisAddIn.DoException(ex, "", false); }
        }

        /// <summary>
        /// Nastaví tlačítko přijmout na neaktivní, aby se nespouštěla metoda btnOK_Click při stistu klávesy Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvEmailList_Enter(object sender, EventArgs e)
        {
            this.AcceptButton = null;
        }

        /// <summary>
        /// Nastaví tlačítko přijmout na aktivní, aby se spouštěla metoda btnLoadQI_Click při stistu klávesy Enter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvEmailList_Leave(object sender, EventArgs e)
        {
            this.AcceptButton = this.btnLoadQI;
        }

        private void lvEmailList_DoubleClick(object sender, EventArgs e)
        {

        }

        private void lvEmailList_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps the clicked column to its field ID and cycles the sort. The current column goes asc
        /// → desc → none → asc, and another column starts at asc. For example, clicking Mesto twice
        /// while sorted by name gives Mesto ascending, then descending.
        /// </summary>
        private void lvEmailList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (sender != null && sender is ListView && sender == lvEmailList)
            {
                string sSortNow;
                ColumnHeader ch = lvEmailList.Columns[e.Column];
                switch (ch.Index)
                {
                    case 0:
                        sSortNow = KontaktyTitulPredID;
                        break;
                    case 1:
                        sSortNow = KontaktyNazevID;
                        break;
                    case 2:
                        sSortNow = KontaktyTitulZaID;
                        break;
                    case 3:
                        sSortNow = KontaktyMestoID;
                        break;
                    case 4:
                        sSortNow = KontaktyNarozeniID;
                        break;
                    default:
                        sSortNow = KontaktyNazevID;
                        break;
                }
                if (sSortNow == SortBy)
                {
                    SortDir = SortDir == "desc" ? "" : (SortDir == "asc" ? "desc" : "asc");
                }
                else
                {
                    SortBy = sSortNow;
                    SortDir = "asc";
                }
                SortAndFillItems();
            }
        }

        /// <summary>
        /// Supplies rows while the list is in virtual mode, the designer's setting until
        /// SortAndFillItems turns it off. It builds or reuses the item, with TitulPred in the first
        /// column and Nazev, TitulZa, Mesto and Narozeni in subitems 1–4. An index beyond oKontakty
        /// gets no item.
        /// </summary>
        private void lvEmailList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (e.ItemIndex < this.oKontakty.Count)
            {
                if (e.Item == null)
                {
                    e.Item = new ListViewItem(this.oKontakty[e.ItemIndex].TitulPred);
                    // A new item gets one empty subitem per extra column, so the switch below can
                    // index them.
                    for (int i = 1; i < this.lvEmailList.Columns.Count; i++)
                        e.Item.SubItems.Add("");
                }
                else
                    e.Item.Text = this.oKontakty[e.ItemIndex].TitulPred;
                for (int i = 1; i < this.lvEmailList.Columns.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Nazev;
                            break;
                        case 2:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].TitulZa;
                            break;
                        case 3:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Mesto;
                            break;
                        case 4:
                            e.Item.SubItems[i].Text = this.oKontakty[e.ItemIndex].Narozeni;
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Empty; all setup is done in SelectEmail_Shown.
        /// </summary>
        private void SelectEmail_Load(object sender, EventArgs e)
        {

        }
    }
}
