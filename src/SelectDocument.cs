/*
 * Lets the user search a remote document register with up to four text filters, list the matching
 * rows and pick one, whose ID and code the caller reads once the dialog closes. When shown, the
 * form restores its saved size, column widths and sort, then opens a dataset either through the
 * COM object DS or through the handle HDS, as ThisAddIn.oPlugin.bComDll decides; if a filter box
 * was prefilled it loads at once and confirms a single hit by itself. btnLoadQI_Click builds an
 * AND-joined LIKE filter and reads rows into oDocumentList, which SortAndFillItems sorts with
 * CompareDocument and copies into the ListView in the same order. btnOK_Click maps the selected
 * item's index back into that list, FormClosing refuses OK without a selection, and FormClosed
 * releases the dataset and saves the layout to Settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using EConnectProxy;

namespace QIOutlookAddIn
{
  public partial class SelectDocument : Form
  {
    /// <summary>
    /// Write-only; setting the text raises textBoxEvidencniCislo_TextChanged, which ticks the
    /// matching checkbox so the value is used as a filter when the form is shown.
    /// </summary>
    public string FilterDocumentCode
    {
      set
      {
        textBoxEvidencniCislo.Text = value;
      }
    }
    /// <summary>
    /// Routes the value into the box chosen by DefaultSearchItem: 1, 2 and 3 pick their boxes, and
    /// any other value falls to the document-code box. DefaultSearchItem is read in the
    /// constructor, so a value set after construction and before showing makes SelectDocument_Shown
    /// search automatically.
    /// </summary>
    public string FilterValue
    {
      set
      {
        switch (DefaultSearchItem)
        {
          case 1:
            this.textBoxCiziCislo.Text = value;
            break;
          case 2:
            this.textBoxVariabilniSymbol.Text = value;
            break;
          case 3:
            this.textBoxPartner.Text = value;
            break;
          default: //0
            this.textBoxEvidencniCislo.Text = value;
            break;
        }
      }
    }
    /// <summary>
    /// Copied from the plugin in the constructor; it picks both the box FilterValue fills and the
    /// box that gets focus when the form is shown.
    /// </summary>
    private int DefaultSearchItem;
    /// <summary>
    /// "" means nothing has been chosen; SelectDocument_Shown and SelectDocument_FormClosing both
    /// test for it. Otherwise it holds the "ic,u" pair built in btnLoadQI_Click.
    /// </summary>
    string fSelectedDocumentID = "";
    /// <summary>
    /// A caller may preset this. A non-empty preset stops Shown from auto-confirming a single
    /// result and lets OK close the dialog without a new selection.
    /// </summary>
    public string SelectedDocumentID
    {
      get
      {
        return this.fSelectedDocumentID;
      }
      set
      {
        this.fSelectedDocumentID = value;
      }
    }
    /// <summary>
    /// Set only in btnOK_Click together with the ID, so it stays "" if OK is pressed without
    /// exactly one selected row.
    /// </summary>
    string fSelectedDocumentCode = "";
    public string SelectedDocumentCode
    {
      get
      {
        return this.fSelectedDocumentCode;
      }
    }
    /// <summary>
    /// HDS is used when the plugin is not in COM mode and DS when it is; for HDS a value above 0
    /// counts as an open dataset.
    /// </summary>
    IntPtr HDS;
    EConnectProxy.TEDataSet DS;
    /// <summary>
    /// Identifiers passed to the register API: the first names the dataset, the rest name fields
    /// used for filtering, display and sorting. SortBy stores one of them, and so does the saved
    /// sort setting.
    /// </summary>
    const string DokladyDSID = "2173116,10";
    const string DokladyEvidKodID = "2173118,10";
    const string DokladyDatVytvorID = "11182070,10";
    const string DokladyVytvorilID = "11182071,10";
    const string DokladyVariabilniSymbolID = "11988538,10";
    const string DokladySubjektID = "11182069,10";
    const string DokladyCiziKodID = "11182072,10";
    const string DokladyTypDokladuID = "11187780,10";
    const string DokladyPodporovanyTypID = "11187782,10";
    /// <summary>
    /// Rows of the last load, kept in display order by SortAndFillItems; ListView item indexes map
    /// straight into this list, which btnOK_Click relies on.
    /// </summary>
    List<Document> oDocumentList;
    int ItemsCount;
    /// <summary>
    /// SortBy holds one of the field constants. SortDir is "asc", "desc" or "", and "" makes
    /// CompareDocument treat every pair as equal.
    /// </summary>
    string SortBy;
    string SortDir;
    /// <summary>
    /// Filled for each row in COM mode from GetFieldAccessType; a field whose access type is not 1
    /// is shown as empty text.
    /// </summary>
    bool DokladyEvidKod_isEnabled;
    bool DokladyDatVytvor_isEnabled;
    bool DokladyVytvoril_isEnabled;
    bool DokladyVariabilniSymbol_isEnabled;
    bool DokladySubjekt_isEnabled;
    bool DokladyCiziKod_isEnabled;
    bool DokladyTypDokladu_isEnabled;

    public SelectDocument()
    {
      InitializeComponent();
      // The location bound from Settings may be unset (Point.Empty) or lie outside the virtual
      // screen size. In those cases the form centers on its parent instead; for example, a saved X
      // of -50 triggers centering.
      if ((this.Location.X > SystemInformation.VirtualScreen.Width) ||
         (this.Location.Y > SystemInformation.VirtualScreen.Height) ||
          (this.Location.X < 0) ||
           (this.Location.Y < 0) ||
            this.Location == Point.Empty)
      {
        this.StartPosition = FormStartPosition.CenterParent;
      }
      oDocumentList = new List<Document>();
      // Default sort is document code ascending; SelectDocument_Shown may replace it with the
      // saved sort.
      this.SortBy = DokladyEvidKodID;
      this.SortDir = "asc";
      this.labelItemsCount.Text = "";
      DefaultSearchItem = ThisAddIn.oPlugin.DocumentSearchDefaultItem;
    }

    /// <summary>
    /// Connects through the plugin and prepares the dataset with the GETALL, ACCESSTYPE and
    /// CHECKRIGHTS parameters. On a false result the form closes itself, so callers must not rely
    /// on the dataset afterwards.
    /// </summary>
    private bool OpenDR()
    {
      bool result = false;
      if (ThisAddIn.oPlugin.ConnectQI())
      {
        // A handle that is already open counts as success, and the dataset is not created a second
        // time.
        result = HDS.ToInt64() > 0;
        if (!result)
        {
          string par_AccessType = "dsaViewNonVisible";
          if (ThisAddIn.oPlugin.bComDll)
          {
            if (DS == null)
            {
              DS = ThisAddIn.oPlugin.EConnCls.CreateDS(DokladyDSID);
              DS.SetParam("GETALL", "1");
              DS.SetParam("ACCESSTYPE", par_AccessType);
              DS.SetParam("CHECKRIGHTS", "1");
              result = DS != null;
            }
          }
          else
          {

            int status = 1;
            // Each API call goes through CheckQIError; the handle it returns is then tested for a
            // value above 0.
            HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(DokladyDSID), ref status);
            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", 1), ref status);
            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", par_AccessType, par_AccessType.Length), ref status);
            ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "CHECKRIGHTS", "1", 1), ref status);
            result = HDS.ToInt64() > 0;
          }
        }
      }

      if (!result)
      {
        // Close raises FormClosing and FormClosed, so CloseDR and the settings save run just as
        // for any other close.
        this.Close();
      }

      return result;
    }

    /// <summary>
    /// Releases whichever dataset form is in use, Close before destroy, then resets DS to null or
    /// HDS to zero so a second call skips that branch. The disconnect at the end runs in both
    /// modes.
    /// </summary>
    private void CloseDR()
    {
      int status = 1;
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
        if (HDS.ToInt64() > 0)
        {
          ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref status);
          ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref status);
          HDS = IntPtr.Zero;
        }
      }
      ThisAddIn.oPlugin.DisconnectQI(false, false, false);
    }
    /// <summary>
    /// Shared by double-click and Enter; PerformClick goes through btnOK_Click and then through the
    /// FormClosing check.
    /// </summary>
    private void PerformSelectDocument()
    {
      btnOK.PerformClick();
    }

    /// <summary>
    /// Sorts oDocumentList in place and switches off the ListView's own sorting and virtual mode,
    /// so item index i always equals list index i. It then rebuilds every row and marks the sort
    /// column's header.
    /// </summary>
    private void SortAndFillItems()
    {
      this.oDocumentList.Sort(CompareDocument);
      this.lvDocumentList.VirtualMode = false;
      this.lvDocumentList.BeginUpdate();
      this.lvDocumentList.Items.Clear();
      this.lvDocumentList.Sorting = SortOrder.None;
      for (int i = 0; i < this.oDocumentList.Count; i++)
      {
        lvDocumentList.Items.Add(this.oDocumentList[i].EvCisDokl);
        lvDocumentList.Items[lvDocumentList.Items.Count - 1].SubItems.Add(this.oDocumentList[i].DatVytvoreni.Str);
        lvDocumentList.Items[lvDocumentList.Items.Count - 1].SubItems.Add(this.oDocumentList[i].Vytvoril);
        lvDocumentList.Items[lvDocumentList.Items.Count - 1].SubItems.Add(this.oDocumentList[i].ObchPartner);
        lvDocumentList.Items[lvDocumentList.Items.Count - 1].SubItems.Add(this.oDocumentList[i].CiziIdentDokl);
        lvDocumentList.Items[lvDocumentList.Items.Count - 1].SubItems.Add(this.oDocumentList[i].TypDokladu);
      }

      // "desc" gives ▼, "" gives no arrow, and any other value gives ▲.
      string sortSymbol = this.SortDir == "desc" ? "▼" : this.SortDir == "" ? "" : "▲";

      // Every header first loses an old " ▲" or " ▼" suffix (two characters), so repeated sorts
      // never stack arrows; "Subject ▲" becomes "Subject" before the new mark is added.
      for (int i = 0; i < this.lvDocumentList.Columns.Count; i++)
      {
        if (this.lvDocumentList.Columns[i].Text.EndsWith(" ▲") ||
            this.lvDocumentList.Columns[i].Text.EndsWith(" ▼"))
        {
          this.lvDocumentList.Columns[i].Text = this.lvDocumentList.Columns[i].Text.Substring(0, this.lvDocumentList.Columns[i].Text.Length - 2);
        }
        if (sortSymbol != "")
        {
          // Column positions here must match lvDocumentList_ColumnClick and the column order set
          // in InitializeComponent; a SortBy that is not listed, such as the variable-symbol
          // field, marks no column.
          if (i == 0 && SortBy == DokladyEvidKodID
            || i == 1 && SortBy == DokladyDatVytvorID
            || i == 2 && SortBy == DokladyVytvorilID
            || i == 3 && SortBy == DokladySubjektID
            || i == 4 && SortBy == DokladyCiziKodID
            || i == 5 && SortBy == DokladyTypDokladuID)
            this.lvDocumentList.Columns[i].Text = this.lvDocumentList.Columns[i].Text + " " + sortSymbol;
        }
      }

      this.lvDocumentList.EndUpdate();
      // The count and its caption are hidden while the list is empty.
      this.labelItemsCount.Text = this.lvDocumentList.Items.Count.ToString();
      this.labelItemsCount.Visible = this.lvDocumentList.Items.Count > 0;
      this.labItemsCount.Visible = this.lvDocumentList.Items.Count > 0;
    }
    /// <summary>
    /// Comparison for List.Sort. With SortDir "" or an unknown SortBy it returns 0 for every pair,
    /// so no field decides the order.
    /// </summary>
    private int CompareDocument(Document a, Document b)
    {
      int result = 0;
      if (this.SortDir != "")
      {
        switch (SortBy)
        {
          case DokladyEvidKodID:
            result = a.EvCisDokl.CompareTo(b.EvCisDokl);
            break;
          case DokladyDatVytvorID:
            // Dates are compared by their DT value and not by the display string, so the order is
            // chronological.
            result = a.DatVytvoreni.DT.CompareTo(b.DatVytvoreni.DT);
            break;
          case DokladyVytvorilID:
            result = a.Vytvoril.CompareTo(b.Vytvoril);
            break;
          case DokladySubjektID:
            result = a.ObchPartner.CompareTo(b.ObchPartner);
            break;
          case DokladyCiziKodID:
            result = a.CiziIdentDokl.CompareTo(b.CiziIdentDokl);
            break;
          case DokladyTypDokladuID:
            result = a.TypDokladu.CompareTo(b.TypDokladu);
            break;
          default:
            result = 0;
            break;
        }

        // Negation reverses the order for "desc"; for example, a result of 1 becomes -1.
        result = this.SortDir == "desc" ? -result : result;
      }
      return result;
    }

    private void SetButtons()
    {
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      if (this.lvDocumentList.SelectedItems.Count == 1)
      {
        // The selected item's index is valid in oDocumentList because SortAndFillItems fills both
        // in the same order. With no selection the fields keep their earlier values, and
        // FormClosing decides whether OK may close.
        this.fSelectedDocumentID = oDocumentList[lvDocumentList.SelectedItems[0].Index].ID;
        this.fSelectedDocumentCode = oDocumentList[lvDocumentList.SelectedItems[0].Index].EvCisDokl;
      }
        // Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
        DialogResult = DialogResult.OK;
    }
    /// <summary>
    /// Restore size of the form, columns widths and sorting from Settings, then open document register
    /// </summary>
    private void SelectDocument_Shown(object sender, EventArgs e)
    {
      this.Icon = Properties.Resources.FormIcon;
      try
      {
        // Size.Empty means no size was ever saved, so the size from InitializeComponent stays.
        if (Properties.Settings.Default.SelectDocumentFormSize != Size.Empty)
        {
          this.Size = Properties.Settings.Default.SelectDocumentFormSize;
        }
        this.lvDocumentList.Columns[0].Width = Properties.Settings.Default.SelectDocumentch00;
        this.lvDocumentList.Columns[1].Width = Properties.Settings.Default.SelectDocumentch01;
        this.lvDocumentList.Columns[2].Width = Properties.Settings.Default.SelectDocumentch02;
        this.lvDocumentList.Columns[3].Width = Properties.Settings.Default.SelectDocumentch03;
        this.lvDocumentList.Columns[4].Width = Properties.Settings.Default.SelectDocumentch04;
        this.lvDocumentList.Columns[5].Width = Properties.Settings.Default.SelectDocumentch05;
        // An empty saved SortBy keeps the constructor default; otherwise the saved SortDir is
        // taken along with it, even when it is "".
        if (Properties.Settings.Default.SelectDocumentSortBy != "")
        {
          this.SortBy = Properties.Settings.Default.SelectDocumentSortBy;
          this.SortDir = Properties.Settings.Default.SelectDocumentSortDir;
        }
      }
      catch
      {
      }
      // The empty list is drawn first so the headers show the restored sort mark; Update paints
      // the form before OpenDR, which may take time.
      oDocumentList.Clear();
      this.SortAndFillItems();
      SetButtons();
      this.Update();
      if (OpenDR())
      {
        if ((this.textBoxEvidencniCislo.Text != "") ||
          (this.textBoxCiziCislo.Text != "") ||
          (this.textBoxVariabilniSymbol.Text != "") ||
          (this.textBoxPartner.Text != ""))
        {
          // PerformClick runs btnLoadQI_Click at once. It filters only on ticked boxes, which the
          // TextChanged handlers ticked when the boxes were prefilled.
          this.btnLoadQI.PerformClick();
          // With exactly one hit and no preset ID, that row is selected and confirmed, so the
          // dialog closes with OK without any input from the user.
          if (this.fSelectedDocumentID == "" && this.lvDocumentList.Items.Count == 1)
          {
            this.lvDocumentList.Items[0].Selected = true;
            this.btnOK.PerformClick();
          }
        }
      }
      // Focus goes to the same box FilterValue fills; values other than 1 to 3 pick the
      // document-code box.
      switch (DefaultSearchItem)
      {
        case 1:
          this.ActiveControl = this.textBoxCiziCislo;
          break;
        case 2:
          this.ActiveControl = this.textBoxVariabilniSymbol;
          break;
        case 3:
          this.ActiveControl = this.textBoxPartner;
          break;
        default: //0
          this.ActiveControl = this.textBoxEvidencniCislo;
          break;
      }
    }

    /// <summary>
    /// If form close, call close of connection documen register
    /// </summary>
    private void SelectDocument_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        // CloseDR runs first; if anything throws, the rest of the block is skipped, nothing more
        // is saved and the exception goes to DoException.
        this.CloseDR();
        Properties.Settings.Default.SelectDocumentFormSize = this.Size;
        Properties.Settings.Default.SelectDocumentch00 = this.lvDocumentList.Columns[0].Width;
        Properties.Settings.Default.SelectDocumentch01 = this.lvDocumentList.Columns[1].Width;
        Properties.Settings.Default.SelectDocumentch02 = this.lvDocumentList.Columns[2].Width;
        Properties.Settings.Default.SelectDocumentch03 = this.lvDocumentList.Columns[3].Width;
        Properties.Settings.Default.SelectDocumentch04 = this.lvDocumentList.Columns[4].Width;
        Properties.Settings.Default.SelectDocumentch05 = this.lvDocumentList.Columns[5].Width;
        Properties.Settings.Default.SelectDocumentSortBy = this.SortBy;
        Properties.Settings.Default.SelectDocumentSortDir = this.SortDir;
        Properties.Settings.Default.Save();
        this.lvDocumentList.Items.Clear();
      }
      catch (Exception ec)
      {
        ThisAddIn.DoException(ec);
      }
    }

    private void lvDocumentList_MouseDoubleClick(object sender, MouseEventArgs e)
    {
      this.PerformSelectDocument();
    }

    private void lvDocumentList_KeyDown(object sender, KeyEventArgs e)
    {
      // Only a plain Enter selects; Enter with a modifier key held is ignored here.
      if (e.Modifiers == Keys.None && e.KeyCode == Keys.Return) //Enter
      {
        this.PerformSelectDocument();
      }
    }

    /// <summary>
    /// Each length variable starts at 1 and is passed by ref with its field read, then used as the
    /// count of characters taken from that field's buffer.
    /// </summary>
    private void btnLoadQI_Click(object sender, EventArgs e)
    {
      string strLocalFilter = "";
      int rc = 1;
      int icItemLen = 1;
      int uItemLen = 1;
      int EvCisDoklItemLen = 1;
      int DatVytvorItemLen = 1;
      int VytvorilItemLen = 1;
      int ObchPartnerItemLen = 1;
      int CiziIdentDoklItemLen = 1;
      int TypDokladuItemLen = 1;
      int PodporovanyTypItemLen = 1;

      // Each buffer's capacity is passed to the field-read call as its size limit.
      StringBuilder icItem = new StringBuilder(20);
      StringBuilder uItem = new StringBuilder(20);
      StringBuilder EvCisDoklItem = new StringBuilder(200);
      StringBuilder DatVytvorItem = new StringBuilder(25);
      StringBuilder VytvorilItem = new StringBuilder(50);
      StringBuilder ObchPartnerItem = new StringBuilder(200);
      StringBuilder CiziIdentDoklItem = new StringBuilder(200);
      StringBuilder TypDokladuItem = new StringBuilder(200);
      StringBuilder PodporovanyTyp = new StringBuilder(20);
      try
      {
        if (ThisAddIn.oPlugin.QIConnected)
        {
          strLocalFilter = "";
          // Each ticked, non-empty box adds a LIKE '%text%' clause, and the clauses are joined
          // with " and ". For example, code "FV" and partner "ABC" give two clauses that must both
          // match. The typed text passes through QIStrings.CheckFilterStr first.
          if (checkBoxEvidencniCislo.Checked && this.textBoxEvidencniCislo.Text != "")
          {
            strLocalFilter += (strLocalFilter != "" ? " and " : "") + "(\"" + DokladyEvidKodID + "\" LIKE '%" + QIStrings.CheckFilterStr(this.textBoxEvidencniCislo.Text) + "%')";
          }
          if (checkBoxCiziCislo.Checked && this.textBoxCiziCislo.Text != "")
          {
            strLocalFilter += (strLocalFilter != "" ? " and " : "") + "(\"" + DokladyCiziKodID + "\" LIKE '%" + QIStrings.CheckFilterStr(this.textBoxCiziCislo.Text) + "%')";
          }
          if (checkBoxVariabilniSymbol.Checked && this.textBoxVariabilniSymbol.Text != "")
          {
            strLocalFilter += (strLocalFilter != "" ? " and " : "") + "(\"" + DokladyVariabilniSymbolID + "\" LIKE '%" + QIStrings.CheckFilterStr(this.textBoxVariabilniSymbol.Text) + "%')";
          }
          if (checkBoxPartner.Checked && this.textBoxPartner.Text != "")
          {
            strLocalFilter += (strLocalFilter != "" ? " and " : "") + "(\"" + DokladySubjektID + "\" LIKE '%" + QIStrings.CheckFilterStr(this.textBoxPartner.Text) + "%')";
          }
          // An empty filter is refused with a message, so the whole register is never loaded.
          if (strLocalFilter != "")
          {
            oDocumentList.Clear();
            ItemsCount = 0;
            Document oDocument;

            int Provede = 0;
            string typDokladu = "";

            if (ThisAddIn.oPlugin.bComDll)
            {
              // The dataset is closed before FILTER is set and opened again only after the
              // record-count check.
              if (DS.Active()) { DS.Close(); }

              DS.SetParam("FILTER", strLocalFilter);
              // Test of a number of records
              if (!(ThisAddIn.oPlugin.TestRecCount(DS, DokladyDSID, strLocalFilter, HDS)))
              {
                // When the count check fails, the list cleared above stays empty, and
                // SortAndFillItems then shows no rows.
                MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              }
              else
              {
                DS.Open();
                while (!DS.EOF())
                {
                  // Only rows whose DokladyPodporovanyTypID value converts to 1 are listed; the
                  // document type is read before that test.
                  Provede = Convert.ToInt32(QIStrings.IsNullNum(DS.GetFieldValue(DokladyPodporovanyTypID)));
                  typDokladu = QIStrings.IsNull(DS.GetFieldValue(DokladyTypDokladuID));
                  if (Provede == 1)
                  {
                    ItemsCount++;
                    oDocument = new Document();
                    // The ID is "ic,u" built from the row's two key fields; btnOK_Click hands it
                    // out as SelectedDocumentID.
                    oDocument.ID = string.Format("{0},{1}", DS.GetFieldValue("ic"), DS.GetFieldValue("u"));
                    DokladyEvidKod_isEnabled = (DS.GetFieldAccessType(DokladyEvidKodID) == 1);
                    DokladyDatVytvor_isEnabled = (DS.GetFieldAccessType(DokladyDatVytvorID) == 1);
                    DokladyVytvoril_isEnabled = (DS.GetFieldAccessType(DokladyVytvorilID) == 1);
                    DokladyVariabilniSymbol_isEnabled = (DS.GetFieldAccessType(DokladyVariabilniSymbolID) == 1);
                    DokladySubjekt_isEnabled = (DS.GetFieldAccessType(DokladySubjektID) == 1);
                    DokladyCiziKod_isEnabled = (DS.GetFieldAccessType(DokladyCiziKodID) == 1);
                    DokladyTypDokladu_isEnabled = (DS.GetFieldAccessType(DokladyTypDokladuID) == 1);

                    oDocument.EvCisDokl = this.DokladyEvidKod_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(DokladyEvidKodID)) : "";
                    // The date is read as its ANSI value and parsed by QIDateTime; an inaccessible
                    // date gives a QIDateTime built from "".
                    oDocument.DatVytvoreni = new QIDateTime(this.DokladyDatVytvor_isEnabled ? DS.GetFieldANSIValue(DokladyDatVytvorID) : "");
                    oDocument.Vytvoril = this.DokladyVytvoril_isEnabled ? DS.GetFieldValue(DokladyVytvorilID) : "";
                    oDocument.ObchPartner = this.DokladySubjekt_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(DokladySubjektID)) : "";
                    oDocument.CiziIdentDokl = this.DokladyCiziKod_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(DokladyCiziKodID)) : "";
                    oDocument.TypDokladu = typDokladu;

                    oDocumentList.Add(oDocument);
                  }
                  DS.Next();
                }
              }
            }
            else
            {
              // The handle path mirrors the COM path: each step runs only while CheckQIError
              // returns 0 or more.
              if (EConnectCls.DSActive(HDS) == 1)
              {
                ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref rc);
              }
              if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", strLocalFilter, strLocalFilter.Length), ref rc) >= 0)
              {
                // Test of a number of records
                bool bOKRecCount = ThisAddIn.oPlugin.TestRecCount(DS, DokladyDSID, strLocalFilter, HDS);
                if (!(bOKRecCount))
                {
                  MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                  if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref rc) >= 0)
                  {
                    // The loop continues while the checked end-of-data result is 0, and the DSNext
                    // call at its end moves to the next row.
                    while (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(HDS), ref rc) == 0)
                    {
                      ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyPodporovanyTypID, PodporovanyTyp, PodporovanyTyp.Capacity), ref PodporovanyTypItemLen);
                      ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyTypDokladuID, TypDokladuItem, TypDokladuItem.Capacity), ref TypDokladuItemLen);
                      Provede = Convert.ToInt32(QIStrings.IsNullNum(PodporovanyTyp.ToString(0, PodporovanyTypItemLen)));
                      typDokladu = TypDokladuItem.ToString(0, TypDokladuItemLen);

                      if (Provede == 1)
                      {
                        ItemsCount++;
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "ic", icItem, icItem.Capacity), ref icItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "u", uItem, uItem.Capacity), ref uItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyEvidKodID, EvCisDoklItem, EvCisDoklItem.Capacity), ref EvCisDoklItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldANSIValue(HDS, DokladyDatVytvorID, DatVytvorItem, DatVytvorItem.Capacity), ref DatVytvorItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyVytvorilID, VytvorilItem, VytvorilItem.Capacity), ref VytvorilItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladySubjektID, ObchPartnerItem, ObchPartnerItem.Capacity), ref ObchPartnerItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyCiziKodID, CiziIdentDoklItem, CiziIdentDoklItem.Capacity), ref CiziIdentDoklItemLen);
                        ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, DokladyTypDokladuID, TypDokladuItem, TypDokladuItem.Capacity), ref TypDokladuItemLen);
                        oDocument = new Document();
                        // The buffers are reused for every row, so only the reported length of
                        // each one is taken.
                        oDocument.ID = string.Format("{0},{1}", icItem.ToString(0, icItemLen), uItem.ToString(0, uItemLen));
                        oDocument.EvCisDokl = EvCisDoklItem.ToString(0, EvCisDoklItemLen);
                        oDocument.DatVytvoreni = new QIDateTime(DatVytvorItem.ToString(0, DatVytvorItemLen));
                        oDocument.Vytvoril = VytvorilItem.ToString(0, VytvorilItemLen);
                        oDocument.ObchPartner = ObchPartnerItem.ToString(0, ObchPartnerItemLen);
                        oDocument.CiziIdentDokl = CiziIdentDoklItem.ToString(0, CiziIdentDoklItemLen);
                        oDocument.TypDokladu = typDokladu;

                        oDocumentList.Add(oDocument);
                      }
                      ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(HDS), ref rc);
                    }
                  }
                }
              }
            }
            // Runs after either path, even after a failed count check, and shows either the
            // cleared list or the newly loaded one.
            this.SortAndFillItems();
          }
          else
          {
            MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          }
        }
        else
        {
          MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
      }
      catch (Exception ex)
      {
        ThisAddIn.DoException(ex);
      }
    }

    private void lvDocumentList_Enter(object sender, EventArgs e)
    {
      // While the list has focus Enter confirms the selection; on leaving, Enter goes back to
      // loading, the default set in InitializeComponent.
      this.AcceptButton = this.btnOK;
    }

    private void lvDocumentList_Leave(object sender, EventArgs e)
    {
      this.AcceptButton = this.btnLoadQI;
    }

    /// <summary>
    /// Clicking the current sort column cycles asc, desc, then unsorted, then asc again; clicking
    /// another column sorts it ascending. For example, three clicks on the subject column give
    /// ascending, descending, then no field order.
    /// </summary>
    private void lvDocumentList_ColumnClick(object sender, ColumnClickEventArgs e)
    {
      if ((sender is ListView) && (sender == this.lvDocumentList))
      {
        string attrName;
        ColumnHeader column = this.lvDocumentList.Columns[e.Column];
        switch (column.Index)
        {
          case 0:
            attrName = DokladyEvidKodID;
            break;
          case 1:
            attrName = DokladyDatVytvorID;
            break;
          case 2:
            attrName = DokladyVytvorilID;
            break;
          case 3:
            attrName = DokladySubjektID;
            break;
          case 4:
            attrName = DokladyCiziKodID;
            break;
          case 5:
            attrName = DokladyTypDokladuID;
            break;
          default:
            attrName = DokladyEvidKodID;
            break;
        }
        if (attrName == this.SortBy)
        {
          this.SortDir = this.SortDir == "desc" ? "" : this.SortDir == "asc" ? "desc" : "asc";
        }
        else
        {
          this.SortBy = attrName;
          this.SortDir = "asc";
        }

        this.SortAndFillItems();
      }
    }

    /// <summary>
    /// Fills the requested item from oDocumentList at e.ItemIndex; an index past the end of the
    /// list leaves e.Item as it was given.
    /// </summary>
    private void lvDocumentList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      if (e.ItemIndex < this.oDocumentList.Count)
      {
        if (e.Item == null)
        {
          // A new item gets one empty subitem for each further column, so SubItems[i] exists in
          // the loop below.
          e.Item = new ListViewItem(this.oDocumentList[e.ItemIndex].EvCisDokl);
          for (int i = 1; i < this.lvDocumentList.Columns.Count; i++)
          {
            e.Item.SubItems.Add("");
          }
        }
        else
        {
          e.Item.Text = this.oDocumentList[e.ItemIndex].EvCisDokl;
        }
        for (int i = 1; i < this.lvDocumentList.Columns.Count; i++)
        {
          switch (i)
          {
            case 1:
              e.Item.SubItems[i].Text = this.oDocumentList[e.ItemIndex].DatVytvoreni.Str;
              break;
            case 2:
              e.Item.SubItems[i].Text = this.oDocumentList[e.ItemIndex].Vytvoril;
              break;
            case 3:
              e.Item.SubItems[i].Text = this.oDocumentList[e.ItemIndex].ObchPartner;
              break;
            case 4:
              e.Item.SubItems[i].Text = this.oDocumentList[e.ItemIndex].CiziIdentDokl;
              break;
            case 5:
              e.Item.SubItems[i].Text = this.oDocumentList[e.ItemIndex].TypDokladu;
              break;
          }
        }
      }
    }

    private void SelectDocument_FormClosing(object sender, FormClosingEventArgs e)
    {
      // OK without a document ID cancels the close and warns, so the user stays in the dialog;
      // Cancel and the close box give another DialogResult and pass.
      if (this.DialogResult == DialogResult.OK && this.fSelectedDocumentID == "")
      {
        e.Cancel = true;
        MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelectionExpected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }
    }

    /// <summary>
    /// Typing in a box ticks its checkbox so the text is used as a filter; clearing the box leaves
    /// the checkbox ticked.
    /// </summary>
    private void textBoxCiziCislo_TextChanged(object sender, EventArgs e)
    {
      if ((this.textBoxCiziCislo.Text != "") && (!this.checkBoxCiziCislo.Checked))
      {
        this.checkBoxCiziCislo.Checked = true;
      }

    }

    private void textBoxEvidencniCislo_TextChanged(object sender, EventArgs e)
    {
      if ((this.textBoxEvidencniCislo.Text != "") && (!this.checkBoxEvidencniCislo.Checked))
      {
        this.checkBoxEvidencniCislo.Checked = true;
      }

    }

    private void textBoxVariabilniSymbol_TextChanged(object sender, EventArgs e)
    {
      if ((this.textBoxVariabilniSymbol.Text != "") && (!this.checkBoxVariabilniSymbol.Checked))
      {
        this.checkBoxVariabilniSymbol.Checked = true;
      }

    }

    private void textBoxPartner_TextChanged(object sender, EventArgs e)
    {
      if ((this.textBoxPartner.Text != "") && (!this.checkBoxPartner.Checked))
      {
        this.checkBoxPartner.Checked = true;
      }
    }

  }
}
