/*
 * A modal Windows Forms dialog that lets the user search actions in the QI system and pick one,
 * then returns its ID and name through SelectedActionID and SelectedActionName. On Shown it
 * restores the saved layout and opens a dataset through OpenDR, either the COM object DS or the
 * native handle HDS depending on ThisAddIn.oPlugin.bComDll. It may also run a search at once.
 * btnLoadQI_Click builds a filter from the checked criteria and reads each row into oActionList,
 * and SortAndFillItems sorts that list and copies it row by row into lvActionList. List view row
 * indexes must equal oActionList indexes, because OK and the description lookup read oActionList
 * by the selected row index. On FormClosed, CloseDR releases the dataset and disconnects, and the
 * layout and sort order are saved to settings.
 */
using EConnectProxy;
using System;
using System.Windows.Forms;

namespace QIOutlookAddIn
{
	public class SelectAction : Form
	{
		/// <summary>
		/// Organization ID for the subject filter. The FilterOrgID setter turns an empty value into
		/// "0,0", and SetButtons treats both "" and "0,0" as no organization, which disables that
		/// filter.
		/// </summary>
		private string				fFilterOrgID;
		/// <summary>
		/// Copied from the plugin in the constructor; it decides which text box FilterValue fills
		/// and which one gets focus on Shown.
		/// </summary>
		private int					DefaultSearchItem;
		/// <summary>
		/// Sent to the dataset as its ACCESSTYPE parameter on both the COM and the native path.
		/// </summary>
		private string				AccessType;
		/// <summary>
		/// "" means nothing is selected; SelectAction_FormClosing refuses to close with OK while it
		/// is still empty. Otherwise it holds the "ic,u" pair read from the dataset.
		/// </summary>
		private string				fSelectedActionID;
		private string				fSelectedActionName;
		/// <summary>
		/// A value above zero means a native dataset is open. CloseDR resets it to IntPtr.Zero, and
		/// OpenDR checks it to skip setup when a dataset already exists.
		/// </summary>
		private IntPtr				HDS;					// handle datasetu
		/// <summary>
		/// Used only when bComDll is set; otherwise HDS is used and this stays null.
		/// </summary>
		private EConnectProxy.TEDataSet DS;				// dataset

		/// <summary>
		/// Dataset and field identifiers passed to the QI dataset calls. They also serve as field
		/// names inside filter strings and as the SortBy keys that map to list view columns.
		/// </summary>
		private const string AkceDSID = "8118112,10";
		private const string AkceNazevID = "8118124,10";
		private const string AkceStavID = "8118130,10";
		private const string AkcePlanZacID = "8118127,10";
		private const string AkcePlanKonecID = "8118126,10";
		private const string AkceSkutZacID = "8118129,10";
		private const string AkceSkutKonecID = "8118128,10";
		private const string AkceKodID = "8118125,10";
		private const string AkceSubjektID = "8118131,10";
		/// <summary>
		/// These two fields form the organization key pair; the subject filter compares both with
		/// the two parts taken from fFilterOrgID.
		/// </summary>
		private const string AkceOrgICID = "8118118,10.ic_b";
		private const string AkceOrgUID = "8118118,10.u_b";

		/// <summary>
		/// Backing list for the list view. After SortAndFillItems, item i of lvActionList shows
		/// oActionList[i].
		/// </summary>
		private System.Collections.Generic.List<Action> oActionList;
		private int ItemsCount;
		/// <summary>
		/// Holds one of the field constants. SortDir is "asc", "desc" or "" (unsorted), and
		/// CompareAction and the header arrow both follow it.
		/// </summary>
		private string SortBy;
		private string SortDir;

		// zpristupneni vlastnosti ponactenych z DS,
		// protoze ne vsechny jsou naplneny, lze pak vypnout jejich pouziti
		private bool AkceNazev_isEnabled;
		/// <summary>
		/// Refreshed for each row in the COM read loop from GetFieldAccessType. Only access type 1
		/// lets the value be read; any other value yields an empty string for that field.
		/// </summary>
		private bool AkceStav_isEnabled;
		private bool AkcePlanZac_isEnabled;
		private bool AkcePlanKonec_isEnabled;
		private bool AkceSkutZac_isEnabled;
		private bool AkceSkutKonec_isEnabled;
		private bool AkceKod_isEnabled;
		private bool AkceSubjekt_isEnabled;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTipQI;
		private System.Windows.Forms.Panel panelZaklad;
		private System.Windows.Forms.Panel panelFiltr;
		private System.Windows.Forms.Button btnLoadQI;
		public System.Windows.Forms.TextBox textBoxFilterNazev;
		private System.Windows.Forms.CheckBox checkBoxNazev;
        private System.Windows.Forms.CheckBox checkBoxAkceSubjektu;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView lvActionList;
		private System.Windows.Forms.Label labFilterBy;
		private System.Windows.Forms.Label labelItemsCount;
		private System.Windows.Forms.Label labItemsCount;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelBottom;
        public System.Windows.Forms.TextBox textBoxOrgName;
        private System.Windows.Forms.ColumnHeader chDueStart;
        private System.Windows.Forms.ColumnHeader chDueEnd;
        private System.Windows.Forms.ColumnHeader chRealStart;
        private System.Windows.Forms.ColumnHeader chRealEnd;
        private System.Windows.Forms.CheckBox checkBoxOnlyStarted;
        private System.Windows.Forms.ColumnHeader chKod;
        private System.Windows.Forms.ColumnHeader chSubjekt;
        private System.Windows.Forms.ColumnHeader chState;
        private System.Windows.Forms.ColumnHeader chName;
		private System.Windows.Forms.CheckBox checkBoxKodAkce;
		public System.Windows.Forms.TextBox textBoxFilterAkce;
        private System.Windows.Forms.Label labPopisAkce;
        private System.Windows.Forms.RichTextBox richTextBoxPopisAkce;
        private System.Windows.Forms.SplitContainer splitContainerAkce;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;

		/// <summary>
		/// Display only: the text box is read-only, and a non-empty name here also makes
		/// SelectAction_Shown start a search at once.
		/// </summary>
		public string OrgName { set { textBoxOrgName.Text = value; } }

		/// <summary>
		/// Set this before showing the dialog; SetButtons on Shown uses the stored value to enable
		/// or clear the subject checkbox.
		/// </summary>
		public string FilterOrgID { set
			{
				fFilterOrgID = value;
				if (fFilterOrgID == "") fFilterOrgID = "0,0";
			}
		}

		/// <summary>
		/// Relies on DefaultSearchItem, which the constructor has already set. Filling a text box
		/// also ticks its checkbox through the TextChanged handlers, so the value takes part in the
		/// next search.
		/// </summary>
		public string FilterValue { set {
								   switch (DefaultSearchItem)
								   {
									   case (int)SearchTypes.Action:
										   textBoxFilterAkce.Text = value;
										   break;
									   default:
										   textBoxFilterNazev.Text = value;
										   break;
								   }
							   }
		}

		/// <summary>
		/// Callers read this after the dialog returns OK; btnOK_Click fills it from the selected
		/// row.
		/// </summary>
		public string SelectedActionID { get { return fSelectedActionID; } set { fSelectedActionID = value; } }

		public string SelectedActionName { get { return fSelectedActionName; } }

		/// <summary>
		/// Starts with no organization and no selection. If the saved location bound in
		/// InitializeComponent is empty, negative or beyond the virtual screen size, the form is
		/// centered on its parent instead.
		/// </summary>
		public SelectAction()
        {
			fFilterOrgID = "";
			AccessType = "dsaViewNonVisible";

			fSelectedActionID = "";
			fSelectedActionName = "";
			//
			InitializeComponent();
			//
			if (Location.X > System.Windows.Forms.SystemInformation.VirtualScreen.Width || Location.Y > SystemInformation.VirtualScreen.Height || Location.X < 0 || Location.Y < 0 || Location == System.Drawing.Point.Empty)
				this.StartPosition = FormStartPosition.CenterParent;

			//
			oActionList = new System.Collections.Generic.List<Action>();
			//
			SortBy = AkceNazevID;
			// Default order is name ascending; SelectAction_Shown replaces both values when a sort
			// column was saved.
			SortDir = "asc";
			// Stays blank until the first fill; SortAndFillItems then sets it and hides it when
			// the list is empty.
			labelItemsCount.Text = "";

			// Read here rather than later, so FilterValue can be set right after construction.
			DefaultSearchItem = ThisAddIn.oPlugin.ActionSearchDefaultItem;
		}

        /// <summary>
        /// Connects to QI and prepares the action dataset. It returns true when a native handle
        /// already exists or a new dataset was created; on false it closes the form itself.
        /// </summary>
        private bool OpenDR()
		{
			bool ret = false;
			int RCRet = 1;
			if (ThisAddIn.oPlugin.ConnectQI())
			{
				// An existing native handle means setup was done before, so everything below is
				// skipped.
				ret = (HDS.ToInt64() > 0); // handle datasetu
				if (!ret)
				{
					// Postup pro ziskani hodnot stavu akce. Tyto popisky se behem dndusledneho zivota pluginu nemeni, proto načtení provedeme jenom jednou.
					// Tyto hodnoty se zobrazi ve sloupci Stav v okně s vybranou akci.
					//
					string MacroInput, MacroOutput1, MacroOutput2;

					// The macro takes tab-separated name=value pairs; only Param changes between
					// the two calls.
					System.Collections.Specialized.NameValueCollection nvcMacroInput = new System.Collections.Specialized.NameValueCollection();
					nvcMacroInput["DSID"] = AkceDSID;
					nvcMacroInput["FieldName"] = AkceStavID;
					nvcMacroInput["Param"] = "fiValues";

					MacroInput = QIStrings.NameValueCollectionToString(nvcMacroInput, '\t');
					// The first call asks for raw state values; the display names are requested
					// only if this call returned zero or more.
					RCRet = ThisAddIn.QICallMacroAS("8118160,10", MacroInput, out MacroOutput1, ThisAddIn.TypHlas.Dlg);
					if (RCRet >= 0)
					{
						nvcMacroInput["Param"] = "fiDisplayValues";
						MacroInput = QIStrings.NameValueCollectionToString(nvcMacroInput, '\t');
						RCRet = ThisAddIn.QICallMacroAS("8118160,10", MacroInput, out MacroOutput2, ThisAddIn.TypHlas.Dlg);
						if (RCRet >= 0)
						{
							// Urceni pole. Oba vraceny retezce obsahuji seznamy hodnot oddelene carkou
							string[] OutputValues = MacroOutput1.Split(',');
							// Example: values "1,2,3" with display values "A,B" store 1→A and 2→B.
							// The unmatched 3 is skipped because the loop stops at the shorter
							// array, and existing keys in oActionStateList are overwritten.
							string[] OutputDisplayValues = MacroOutput2.Split(',');
							// Naplneni slovniku tak, aby jednotlive vazby tvorily dvojici OutputValues[i]:OutputDisplayValue[i]
							for (int i = 0; i < OutputValues.Length && i < OutputDisplayValues.Length; i++)
								ThisAddIn.oActionStateList[OutputValues[i]] = OutputDisplayValues[i];
						}
					}

					// The COM and native paths keep separate state (DS versus HDS), and every
					// later dataset call branches on the same flag.
					if (ThisAddIn.oPlugin.bComDll)
					{
						if (DS == null)
						{
							// GETALL, ACCESSTYPE and CHECKRIGHTS are set once here; only FILTER
							// changes per search.
							DS = ThisAddIn.oPlugin.EConnCls.CreateDS(AkceDSID);
							DS.SetParam("GETALL", "1");
							DS.SetParam("ACCESSTYPE", AccessType);
							DS.SetParam("CHECKRIGHTS", "1");

							ret = (DS != null);
						}
					}
					else
					{
						// Each native call is passed through CheckQIError with RCRet by reference
						// and the Dlg message type. Here its result is taken as the new handle.
						HDS = ThisAddIn.oPlugin.CheckQIError(EConnectCls.CreateDS(AkceDSID), ref RCRet, ThisAddIn.TypHlas.Dlg);
						ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "GETALL", "1", 1), ref RCRet, ThisAddIn.TypHlas.Dlg);
						// The native call takes the value length explicitly; for "1" it is 1, and
						// here it is AccessType.Length.
						ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "ACCESSTYPE", AccessType, AccessType.Length), ref RCRet, ThisAddIn.TypHlas.Dlg);
						ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "CHECKRIGHTS", "1", 1), ref RCRet, ThisAddIn.TypHlas.Dlg);

						// A handle of zero or less counts as failure and leads to Close below.
						ret = (HDS.ToInt64() > 0); // handle datasetu
					}
				}
			}
			// Closing here means callers such as SelectAction_Shown only need to check the return
			// value.
			if (!ret)
			{
				Close();
			}
			return ret;
		}

		/// <summary>
		/// Releases whichever dataset exists and resets DS or HDS, so a later OpenDR builds a fresh
		/// one. It disconnects from QI in every case.
		/// </summary>
		private void CloseDR()
		{
			int RCRet = 1;
			if (ThisAddIn.oPlugin.bComDll)
			{
				if (DS != null)
				{
					DS.Close();
					// Close comes before DestroyDS, matching the native path's DSClose then
					// DSDestroy order.
					DS.DestroyDS();
					DS = null;
				}
			}
			else
			{
				if (HDS.ToInt64() > 0)
				{
					ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg);
					ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSDestroy(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg);
					HDS = IntPtr.Zero;
				}
			}
			// Runs even when no dataset was open.
			ThisAddIn.oPlugin.DisconnectQI(false, false, false);
		}

		/// <summary>
		/// Double-click and Enter go through btnOK, so they share the OK logic in btnOK_Click.
		/// </summary>
		private void PerformSelectAction()
		{
			btnOK.PerformClick();
		}

		/// <summary>
		/// Sorts oActionList with CompareAction, rebuilds every list view row in that order, moves
		/// the ▲/▼ marker to the sorted column header and updates the count labels.
		/// </summary>
		private void SortAndFillItems()
		{
			oActionList.Sort(CompareAction);

			// With VirtualMode off, rows are real items and RetrieveVirtualItem is not raised for
			// them.
			lvActionList.VirtualMode = false;
			lvActionList.BeginUpdate();
			lvActionList.Items.Clear();
			// The list view must not reorder rows itself; otherwise the row index would no longer
			// match oActionList.
			lvActionList.Sorting = SortOrder.None;

			for (int i = 0; i < oActionList.Count; i++)
			{
				// Subitems are added in column order (state, planned start and end, real start and
				// end, code, subject), matching the indexes used in ColumnClick and
				// RetrieveVirtualItem.
				lvActionList.Items.Add(oActionList[i].Nazev);

				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].State.User);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].DueStart.Str);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].DueEnd.Str);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].RealStart.Str);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].RealEnd.Str);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].Kod);
				lvActionList.Items[lvActionList.Items.Count - 1].SubItems.Add(oActionList[i].Subjekt);
			}

			// "desc" gives ▼, "" gives no marker, and any other value gives ▲.
			string SortDirSymbol = "";
			switch (SortDir)
			{
				case ("desc"):
					SortDirSymbol = "▼";
					break;
				case (""):
					SortDirSymbol = "";
					break;
				default:
					SortDirSymbol = "▲";
					break;
			}
			for (int i = 0; i < lvActionList.Columns.Count; i++)
			{
				// Removes the old marker from every header first: two characters, a space and the
				// arrow.
				if (lvActionList.Columns[i].Text.EndsWith(" ▲") || lvActionList.Columns[i].Text.EndsWith(" ▼"))
				{
					lvActionList.Columns[i].Text = lvActionList.Columns[i].Text.Substring(0, lvActionList.Columns[i].Text.Length - 2);
				}
				if (SortDirSymbol != "")
				{
					// This index-to-field mapping must stay in step with lvActionList_ColumnClick
					// and the column order in InitializeComponent.
					if ((i == 0 && SortBy == AkceNazevID) ||
						(i == 1 && SortBy == AkceStavID) ||
						(i == 2 && SortBy == AkcePlanZacID) ||
						(i == 3 && SortBy == AkcePlanKonecID) ||
						(i == 4 && SortBy == AkceSkutZacID) ||
						(i == 5 && SortBy == AkceSkutKonecID) ||
						(i == 6 && SortBy == AkceKodID) ||
						(i == 7 && SortBy == AkceSubjektID))
					{
						lvActionList.Columns[i].Text += " " + SortDirSymbol;
					}
				}
			}

			lvActionList.EndUpdate();
			// The count is taken from the list view after the fill, so it equals
			// oActionList.Count.
			labelItemsCount.Text = lvActionList.Items.Count.ToString();
			labelItemsCount.Visible = lvActionList.Items.Count > 0;
			labItemsCount.Visible = lvActionList.Items.Count > 0;
		}

		/// <summary>
		/// Comparison for List.Sort, driven by SortBy and SortDir. Text fields use string CompareTo
		/// and date columns compare their DT values; with SortDir "" or an unknown SortBy, every
		/// pair compares equal.
		/// </summary>
		private int CompareAction(Action a, Action b)
		{
			int Res = 0;
			if (SortDir != "")
			{
				switch (SortBy)
				{
					case (AkceNazevID):
						Res = a.Nazev.CompareTo(b.Nazev);
						break;
					case (AkceStavID):
						Res = a.State.User.CompareTo(b.State.User);
						break;
					case (AkcePlanZacID):
						Res = a.DueStart.DT.CompareTo(b.DueStart.DT);
						break;
					case (AkcePlanKonecID):
						Res = a.DueEnd.DT.CompareTo(b.DueEnd.DT);
						break;
					case (AkceSkutZacID):
						Res = a.RealStart.DT.CompareTo(b.RealStart.DT);
						break;
					case (AkceSkutKonecID):
						Res = a.RealEnd.DT.CompareTo(b.RealEnd.DT);
						break;
					case (AkceKodID):
						Res = a.Kod.CompareTo(b.Kod);
						break;
					case (AkceSubjektID):
						Res = a.Subjekt.CompareTo(b.Subjekt);
						break;
					default:
						Res = 0;
						break;
				}

				// Example: "A" against "B" gives a negative result. Under "desc" it is negated, so
				// "B" sorts before "A".
				Res = SortDir == "desc" ? -Res : Res;
			}
			return Res;
		}

		/// <summary>
		/// The subject filter checkbox is usable only when a real organization ID is set; otherwise
		/// it is also unchecked, so btnLoadQI_Click never adds an organization clause.
		/// </summary>
		private void SetButtons()
		{
			checkBoxAkceSubjektu.Enabled = (fFilterOrgID != "" && fFilterOrgID != "0,0");
			if (!checkBoxAkceSubjektu.Enabled)
				checkBoxAkceSubjektu.Checked = false;
		}
		#region Events

		/// <summary>
		/// Reads the ID and name through the selected row index, which relies on rows matching
		/// oActionList order. With no single selection the ID stays as it was, and FormClosing may
		/// then block the close.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (lvActionList.SelectedItems.Count == 1)
			{
				fSelectedActionID = oActionList[lvActionList.SelectedItems[0].Index].ID;
				fSelectedActionName = oActionList[lvActionList.SelectedItems[0].Index].Nazev;
			}
			// Set here, after the choice is read: Mono closes a dialog as soon as DialogResult is set.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Closing is handled by btnCancel's DialogResult of Cancel, set in InitializeComponent.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Restores size, splitter, column widths and sort order from settings, shows an empty
		/// list, opens the dataset, and searches at once when any filter or organization text is
		/// present. A single hit is then accepted automatically.
		/// </summary>
		private void SelectAction_Shown(object sender, EventArgs e)
		{
			Icon = Properties.Resources.FormIcon;
			try
			{
				// An empty size means none was saved, so the designer size is kept.
				if (Properties.Settings.Default.SelectActionFormSize != System.Drawing.Size.Empty) Size = Properties.Settings.Default.SelectActionFormSize;
				if (Properties.Settings.Default.SelectActionSplitDistance != 0)
				{
					splitContainerAkce.SplitterDistance = Properties.Settings.Default.SelectActionSplitDistance;
				}
				else
				{
					// With no saved distance the list gets three quarters of the height; for a
					// Height of 400 that is 300.
					splitContainerAkce.SplitterDistance = splitContainerAkce.Height * 75 / 100;
				}

				// Column indexes 0 to 7 are fixed; an exception here skips the rest of the try
				// block, including the saved sort order.
				lvActionList.Columns[0].Width = Properties.Settings.Default.SelectActionchNameWidth;
				lvActionList.Columns[1].Width = Properties.Settings.Default.SelectActionchStateWidth;
				lvActionList.Columns[2].Width = Properties.Settings.Default.SelectActionchDueStartWidth;
				lvActionList.Columns[3].Width = Properties.Settings.Default.SelectActionchDueEndWidth;
				lvActionList.Columns[4].Width = Properties.Settings.Default.SelectActionchRealStartWidth;
				lvActionList.Columns[5].Width = Properties.Settings.Default.SelectActionchRealEndWidth;
				lvActionList.Columns[6].Width = Properties.Settings.Default.SelectActionchKodWidth;
				lvActionList.Columns[7].Width = Properties.Settings.Default.SelectActionchSubjektWidth;

				if (Properties.Settings.Default.SelectActionSortBy != "")
				{
					SortBy = Properties.Settings.Default.SelectActionSortBy;
					SortDir = Properties.Settings.Default.SelectActionSortDir;
				}
				SetButtons();
			}
			catch
			{
				// Neni chyba, pokud se nacteni sirky sloupce nepovede
			}
			oActionList.Clear();
			SortAndFillItems();
			// Called again outside the try, so the checkbox state is right even if loading
			// settings threw.
			SetButtons();

			// Paints the form before OpenDR, which may show QI error dialogs.
			this.Update();
			if (OpenDR())
				if (textBoxFilterNazev.Text != "" || textBoxFilterAkce.Text != "" || textBoxOrgName.Text != "")
				{
					btnLoadQI.PerformClick();
					// Only when nothing was preselected and exactly one row came back is it
					// selected and OK clicked, which sets DialogResult OK and closes the dialog.
					if (fSelectedActionID == "" && lvActionList.Items.Count == 1)
					{
						lvActionList.Items[0].Selected = true;
						btnOK.PerformClick();
					}
				}

			// Focus goes to the text box that FilterValue filled.
			switch (DefaultSearchItem)
			{
				case (int)SearchTypes.Action:
					ActiveControl = textBoxFilterAkce;
					break;
				default:
					ActiveControl = textBoxFilterNazev;
					break;
			}
		}

        /// <summary>
        /// Releases the dataset first, then saves size, column widths, sort order and splitter
        /// position. Any exception is passed to ThisAddIn.DoException rather than thrown.
        /// </summary>
        private void SelectAction_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                CloseDR();
                Properties.Settings.Default.SelectActionFormSize = Size;

                Properties.Settings.Default.SelectActionchNameWidth = lvActionList.Columns[0].Width;
                Properties.Settings.Default.SelectActionchStateWidth = lvActionList.Columns[1].Width;
                Properties.Settings.Default.SelectActionchDueStartWidth = lvActionList.Columns[2].Width;
                Properties.Settings.Default.SelectActionchDueEndWidth = lvActionList.Columns[3].Width;
                Properties.Settings.Default.SelectActionchRealStartWidth = lvActionList.Columns[4].Width;
                Properties.Settings.Default.SelectActionchRealEndWidth = lvActionList.Columns[5].Width;
                Properties.Settings.Default.SelectActionchKodWidth = lvActionList.Columns[6].Width;
                Properties.Settings.Default.SelectActionchSubjektWidth = lvActionList.Columns[7].Width;

                Properties.Settings.Default.SelectActionSortBy = SortBy;
                Properties.Settings.Default.SelectActionSortDir = SortDir;
                Properties.Settings.Default.SelectActionSplitDistance = splitContainerAkce.SplitterDistance;
                // Saving also stores the location and the only-started setting, which are bound to
                // settings in InitializeComponent.
                Properties.Settings.Default.Save();

                lvActionList.Items.Clear();
            }
            catch (Exception ex)
            {
                ThisAddIn.DoException(ex, "", false);
            }
		}

		private void lvActionList_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			PerformSelectAction();
		}

		/// <summary>
		/// Plain Enter only; Enter with Shift, Ctrl or Alt is ignored here.
		/// </summary>
		private void lvActionList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == 0 && e.KeyCode == Keys.Return)
				PerformSelectAction();
		}
		
		/// <summary>
		/// Builds a filter from the checked criteria joined by " and ", reads all matching rows
		/// into oActionList, then refills and sorts the list. With no criteria it only shows a
		/// message and keeps the current list.
		/// </summary>
		private void btnLoadQI_Click(object sender, EventArgs e)
		{
			string Filter = "";
			int RCRet = 1;

			int RCid = 1, RCids = 1, RCName = 1, RCState = 1, RCTermStart = 1, RCTermEnd = 1, RCTimeStart = 1, RCTimeEnd = 1, RCCode = 1, RCSubject = 1;
			// Variables used to get the values
			System.Text.StringBuilder tledProcessID = new System.Text.StringBuilder(20);
			// Fixed-capacity buffers for the native path; each capacity is passed as the maximum
			// the call may write.
			System.Text.StringBuilder tledProcessIDs = new System.Text.StringBuilder(20);
			System.Text.StringBuilder tledActionName = new System.Text.StringBuilder(200);
			System.Text.StringBuilder tledActionState = new System.Text.StringBuilder(50);
			System.Text.StringBuilder tledActionTimeStart = new System.Text.StringBuilder(25);
			System.Text.StringBuilder tledActionTimeEnd = new System.Text.StringBuilder(25);
			System.Text.StringBuilder tledActionRealTimeStart = new System.Text.StringBuilder(25);
			System.Text.StringBuilder tledActionRealTimeEnd = new System.Text.StringBuilder(25);
			System.Text.StringBuilder tledActionCode = new System.Text.StringBuilder(200);
			System.Text.StringBuilder tledActionSubject = new System.Text.StringBuilder(200);

			try
			{
				// Without a QI connection the search stops before any list is changed.
				if (!ThisAddIn.oPlugin.QIConnected) { MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strQINotConnected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
				// Example shape: ("<ic_b field>" = <left part> and "<u_b field>" = <right part>),
				// where both parts come from fFilterOrgID through QIStrings.LByID and RByID.
				if (checkBoxAkceSubjektu.Checked)
					Filter += (Filter != "" ? " and " : "") + "(\"" + AkceOrgICID + "\" = " + QIStrings.LByID(fFilterOrgID) + " and \"" + AkceOrgUID + "\" = " + QIStrings.RByID(fFilterOrgID) + ")";
                // Text filters are substring matches of the form like '%<text>%', with the user
                // text passed through QIStrings.CheckFilterStr first.
                if (checkBoxNazev.Checked && textBoxFilterNazev.Text != "")
					Filter += (Filter != "" ? " and " : "") + "(\"" + AkceNazevID + "\" like '%" + QIStrings.CheckFilterStr(textBoxFilterNazev.Text) + "%')";
                if (checkBoxKodAkce.Checked && textBoxFilterAkce.Text != "")
					Filter += (Filter != "" ? " and " : "") + "(\"" + AkceKodID + "\" like '%" + QIStrings.CheckFilterStr(textBoxFilterAkce.Text) + "%')";
				// The only-started option keeps rows whose state field equals 1.
				if (checkBoxOnlyStarted.Checked)
					Filter += (Filter != "" ? " and " : "") + "(\"" + AkceStavID + "\" = 1)";
				// An empty filter means no criterion applied, for example when checkboxes are
				// ticked but their text boxes are empty.
				if (Filter != "")
				{
					oActionList.Clear();
					// The old results are dropped only once a filter exists.
					ItemsCount = 0;

					Action oAkce;
					if (ThisAddIn.oPlugin.bComDll)
					{
						// An active dataset is closed before its FILTER parameter changes, and
						// opened again below.
						if (DS.Active()) DS.Close();
						DS.SetParam("FILTER", Filter);
						// TestRecCount decides whether the result is small enough; if not, only a
						// message is shown and the list stays empty.
						if (!ThisAddIn.oPlugin.TestRecCount(DS, AkceDSID, Filter, HDS))
							MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
						else
						{
							DS.Open();
							while (!DS.EOF())
							{
								ItemsCount++;

								// Read again on each row, so each field value below is taken or
								// blanked according to the current access type.
								AkceNazev_isEnabled = (DS.GetFieldAccessType(AkceNazevID) == 1);
								AkceStav_isEnabled = (DS.GetFieldAccessType(AkceStavID) == 1);
								AkcePlanZac_isEnabled = (DS.GetFieldAccessType(AkcePlanZacID) == 1);
								AkcePlanKonec_isEnabled = (DS.GetFieldAccessType(AkcePlanKonecID) == 1);
								AkceSkutZac_isEnabled = (DS.GetFieldAccessType(AkceSkutZacID) == 1);
								AkceSkutKonec_isEnabled = (DS.GetFieldAccessType(AkceSkutKonecID) == 1);
								AkceKod_isEnabled = (DS.GetFieldAccessType(AkceKodID) == 1);
								AkceSubjekt_isEnabled = (DS.GetFieldAccessType(AkceSubjektID) == 1);

								oAkce = new Action();
								// The ID joins the ic and u field values with a comma; this is the
								// value returned through SelectedActionID.
								oAkce.ID = string.Format("{0},{1}", DS.GetFieldValue("ic"), DS.GetFieldValue("u"));
								oAkce.Nazev = AkceNazev_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(AkceNazevID)) : "";
								oAkce.State = new ActionState(AkceStav_isEnabled ? DS.GetFieldValue(AkceStavID) : "");
								// Dates are read with GetFieldANSIValue and wrapped in QIDateTime,
								// which supplies the Str shown in the list and the DT used for
								// sorting.
								oAkce.DueStart = new QIDateTime(AkcePlanZac_isEnabled ? DS.GetFieldANSIValue(AkcePlanZacID) : "");
								oAkce.DueEnd = new QIDateTime(AkcePlanKonec_isEnabled ? DS.GetFieldANSIValue(AkcePlanKonecID) : "");
								oAkce.RealStart = new QIDateTime(AkceSkutZac_isEnabled ? DS.GetFieldANSIValue(AkceSkutZacID) : "");
								oAkce.RealEnd = new QIDateTime(AkceSkutKonec_isEnabled ? DS.GetFieldANSIValue(AkceSkutKonecID) : "");
								oAkce.Kod = AkceKod_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(AkceKodID)) : "";
								oAkce.Subjekt = AkceSubjekt_isEnabled ? QIStrings.IsNull(DS.GetFieldValue(AkceSubjektID)) : "";

								oActionList.Add(oAkce);

								DS.Next();
							}
						}
					}
					else
					{
						// Native path: same sequence of close, set filter, check the count and
						// open, with each call's result passed through CheckQIError.
						if (EConnectCls.DSActive(HDS) == 1)
						{
							ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSClose(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg);
						}

						// Continues only when setting the filter returned zero or more.
						if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSSetParam(HDS, "FILTER", Filter, Filter.Length), ref RCRet, ThisAddIn.TypHlas.Dlg) >= 0)
						{
							if (!ThisAddIn.oPlugin.TestRecCount(DS, AkceDSID, Filter, HDS))
								MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strTooManyRows"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
							else
							{
								if (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSOpen(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg) >= 0)
								{
									// Reads rows while the EOF check returns 0.
									while (ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSEOF(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg) == 0)
									{
										ItemsCount++;

										// Each field has its own ref variable from CheckQIError,
										// and that value is used below as the number of characters
										// taken from its buffer.
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "ic", tledProcessID, tledProcessID.Capacity), ref RCid, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, "u", tledProcessIDs, tledProcessIDs.Capacity), ref RCids, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, AkceNazevID, tledActionName, tledActionName.Capacity), ref RCName, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, AkceStavID, tledActionState, tledActionState.Capacity), ref RCState, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldANSIValue(HDS, AkcePlanZacID, tledActionTimeStart, tledActionTimeStart.Capacity), ref RCTermStart, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldANSIValue(HDS, AkcePlanKonecID, tledActionTimeEnd, tledActionTimeEnd.Capacity), ref RCTermEnd, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldANSIValue(HDS, AkceSkutZacID, tledActionRealTimeStart, tledActionRealTimeStart.Capacity), ref RCTimeStart, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldANSIValue(HDS, AkceSkutKonecID, tledActionRealTimeEnd, tledActionRealTimeEnd.Capacity), ref RCTimeEnd, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, AkceKodID, tledActionCode, tledActionCode.Capacity), ref RCCode, ThisAddIn.TypHlas.Dlg);
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSGetFieldValue(HDS, AkceSubjektID, tledActionSubject, tledActionSubject.Capacity), ref RCSubject, ThisAddIn.TypHlas.Dlg);

										oAkce = new Action();
										// Builds the same "ic,u" ID form as the COM path.
										oAkce.ID = tledProcessID.ToString(0, RCid) + "," + tledProcessIDs.ToString(0, RCids);
										oAkce.Nazev = tledActionName.ToString(0, RCName);
										oAkce.State = new ActionState(tledActionState.ToString(0, RCState));
										oAkce.DueStart = new QIDateTime(tledActionTimeStart.ToString(0, RCTermStart));
										oAkce.DueEnd = new QIDateTime(tledActionTimeEnd.ToString(0, RCTermEnd));
										oAkce.RealStart = new QIDateTime(tledActionRealTimeStart.ToString(0, RCTimeStart));
										oAkce.RealEnd = new QIDateTime(tledActionRealTimeEnd.ToString(0, RCTimeEnd));
										oAkce.Kod = tledActionCode.ToString(0, RCCode);
										oAkce.Subjekt = tledActionSubject.ToString(0, RCSubject);
										oActionList.Add(oAkce);

										// Advances the cursor; RCRet is reused for it.
										ThisAddIn.oPlugin.CheckQIError(EConnectCls.DSNext(HDS), ref RCRet, ThisAddIn.TypHlas.Dlg);
									}
								}
							}
						}
					}
					SortAndFillItems();
					if (lvActionList.Items.Count > 0)
					{
						// Both branches pass isSelected false, so the handler only clears the
						// description pane after a new search.
						lvActionList_ItemSelectionChanged(lvActionList, new ListViewItemSelectionChangedEventArgs(lvActionList.Items[0], 0, false));
					}
					else
					{
						lvActionList_ItemSelectionChanged(lvActionList, new ListViewItemSelectionChangedEventArgs(null, -1, false));
					}
				}
				else
					MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				ThisAddIn.DoException(ex, "", false);
			}
		}

		/// <summary>
		/// While the list has focus, Enter triggers OK; anywhere else it runs the search.
		/// </summary>
		private void lvActionList_Enter(object sender, EventArgs e)
		{
			AcceptButton = btnOK;
		}

		private void lvActionList_Leave(object sender, EventArgs e)
		{
			AcceptButton = btnLoadQI;
		}

		/// <summary>
		/// Clicking the sorted column again cycles asc → desc → "" (unsorted) → asc; clicking
		/// another column sorts it ascending.
		/// </summary>
		private void lvActionList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (sender is ListView && sender == lvActionList)
			{
				string newSortBy;
				ColumnHeader ch = lvActionList.Columns[e.Column];
				switch (ch.Index)
				{
					case (0):
						newSortBy = AkceNazevID;
						break;
					case (1):
						newSortBy = AkceStavID;
						break;
					case (2):
						newSortBy = AkcePlanZacID;
						break;
					case (3):
						newSortBy = AkcePlanKonecID;
						break;
					case (4):
						newSortBy = AkceSkutZacID;
						break;
					case (5):
						newSortBy = AkceSkutKonecID;
						break;
					case (6):
						newSortBy = AkceKodID;
						break;
					case (7):
						newSortBy = AkceSubjektID;
						break;
					default:
						newSortBy = AkceNazevID;
						break;
				}
				if (newSortBy == SortBy)
				{
					// Example: name sorted "asc", click name → "desc", click again → "", again →
					// "asc".
					SortDir = SortDir == "desc" ? "" : SortDir == "asc" ? "desc" : "asc";
				}
				else
				{
					SortBy = newSortBy;
					SortDir = "asc";
				}
				SortAndFillItems();
			}
		}

		/// <summary>
		/// Fills a row on request when the list is in virtual mode. Indexes past oActionList are
		/// ignored.
		/// </summary>
		private void lvActionList_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
		{
			if (e.ItemIndex < oActionList.Count)
			{
				if (e.Item == null)
				{
					// A new item gets a blank subitem for each column, so the indexed assignments
					// below have a slot to write to.
					e.Item = new ListViewItem(oActionList[e.ItemIndex].Nazev);
					for (int j = 1; j < lvActionList.Columns.Count; j++)
						e.Item.SubItems.Add("");
				}
				else
				{
                    e.Item.Text = oActionList[e.ItemIndex].Nazev;
				}
					// The loop runs for both new and reused items and writes each column's text by
					// index.
					for (int j = 1; j < lvActionList.Columns.Count; j++)
					switch (j)
					{
						case (1):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].State.User;
							break;
						case (2):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].DueStart.Str;
							break;
						case (3):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].DueEnd.Str;
							break;
						case (4):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].RealStart.Str;
							break;
						case (5):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].RealEnd.Str;
							break;
						case (6):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].Kod;
							break;
						case (7):
							e.Item.SubItems[j].Text = oActionList[e.ItemIndex].Subjekt;
							break;
						default:
							break;
					}
			}
		}

		/// <summary>
		/// Typing a name ticks its checkbox so the text is used; clearing the text does not untick
		/// it, and an empty text adds no clause anyway.
		/// </summary>
		private void textBoxFilterNazev_TextChanged(object sender, System.EventArgs e)
		{
            if ((textBoxFilterNazev.Text != "") && (!checkBoxNazev.Checked))
                checkBoxNazev.Checked = true;
		}

		/// <summary>
		/// OK with no chosen action cancels the close and asks for a selection; any other result
		/// closes normally.
		/// </summary>
		private void SelectAction_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK && fSelectedActionID == "")
			{
				e.Cancel = true;
				MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strSelectionExpected"), "QI Outlook plugin", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Same rule as the name box, for the action code box and its checkbox.
		/// </summary>
		private void textBoxFilterAkce_TextChanged(object sender, System.EventArgs e)
		{
            if ((textBoxFilterAkce.Text != "") && (!checkBoxKodAkce.Checked))
                checkBoxKodAkce.Checked = true;
		}

		/// <summary>
		/// Loads the description of the selected action through a QI macro and shows it as RTF or
		/// plain text. Deselection or an invalid index clears the pane.
		/// </summary>
		private void lvActionList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			string PopisAkce = "";
			if (e != null)
			{
                // The index is checked against oActionList because the manual calls in
                // btnLoadQI_Click pass index 0 or -1.
                if (e.IsSelected && e.ItemIndex >= 0 && e.ItemIndex <= oActionList.Count - 1)
                {
                    string MacroInput = oActionList[e.ItemIndex].ID;
                    string MacroOutput = "";
                    // Starts negative so that, once the macro is marked missing, no description is
                    // loaded.
                    int RCRet = -1;
                    if (ThisAddIn.oPlugin.MacroGetPopisAkceExists)
                    {
                        // Called with TypHlas.None, so a failed call is not reported to the user
                        // here.
                        RCRet = ThisAddIn.QICallMacroAS("17153014,10", MacroInput, out MacroOutput, ThisAddIn.TypHlas.None);
                        if (RCRet < 0)
                        {
                            // When the error output contains either of these texts, the macro is
                            // marked missing and is not called again while the flag stays false.
                            if (MacroOutput.Contains("not exist") || MacroOutput.Contains("mnoho skutečných parametrů"))
                            {
                                ThisAddIn.oPlugin.MacroGetPopisAkceExists = false;
                            }
                        }
                    }
                    if (RCRet >= 0)
                    {
                        // Guards the string checks below against a null macro output.
                        if (MacroOutput == null)
                            MacroOutput = "";

                        // The marker is six characters long, so Substring(6) yields the file path.
                        // Outputs longer than 100 characters are treated as text even with the
                        // marker. The file is read and then deleted.
                        if (MacroOutput.StartsWith("\u0093\u009CÿµÒ;") && MacroOutput.Length <= 100)  // Tohle je signalizace zaslání otevřeného souboru, za kterou následuje cesta ke zmiňovanému souboru
                        {
                            // Funkce, která zpracuje informaci o souboru je umístěna zde (stejně jako funkce CloseOutlook.
                            // ThisAddIn odmítá zpracovávat událost Explorer.SelectionChange, když je na scéně modální dialog.
                            PopisAkce = System.IO.File.ReadAllText(MacroOutput.Substring(6));
                            System.IO.File.Delete(MacroOutput.Substring(6));                        
                        }
                        else
                        {
                            PopisAkce = MacroOutput;
                        }

                        
                        // Text starting with this fixed prefix is parsed into bytes with
                        // ThisAddIn.StringToByteArray and turned back into a string with
                        // ByteArrayToStrConvBinToHex.
                        if (PopisAkce.StartsWith("0x7B5C727466315C616E7369"))
                        {
                            // Vstupem je binární retezec, ktery je treba z nej udelat
                            byte[] nbPopisAkce = ThisAddIn.StringToByteArray(PopisAkce);
                            PopisAkce = ThisAddIn.ByteArrayToStrConvBinToHex(nbPopisAkce);
                        }
                        else
                        {           // Zpetna kompatibilita
                            // Text starting with this fixed prefix is Base64-decoded and converted
                            // with the same helper.
                            if (PopisAkce.StartsWith("e1xydGYxXGFuc2lcZGVmZjBc"))
                            {
                                // Vstupem je Base64 retezec, ktery je treba encodovat
                                byte[] nbPopisAkce = System.Convert.FromBase64String(PopisAkce);
                                PopisAkce = ThisAddIn.ByteArrayToStrConvBinToHex(nbPopisAkce);
                            }
                        }
                    }
                }
            }
            // Only text starting with the RTF header goes to Rtf, which would throw on other
            // input; everything else is shown as plain text.
            if (PopisAkce != null && PopisAkce.StartsWith(@"{\rtf1\ansi"))
            {
                richTextBoxPopisAkce.Rtf = PopisAkce;
            }
            else
            {
                richTextBoxPopisAkce.Text = PopisAkce;
            }
		}

		/// <summary>
		/// Saves the description box content as an RTF file at a fixed path.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			richTextBoxPopisAkce.SaveFile("d:\\Tester\\Obrázky\\TestRichEditBoxSave.rtf");
		}

		/// <summary>
		/// Loads an RTF file from a fixed path into the description box.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			string content = System.IO.File.ReadAllText("d:\\Tester\\Obrázky\\TestRichEditBoxLoad.rtf");

			richTextBoxPopisAkce.Rtf = content;
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            // components owns the tooltip; it is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectAction));
            this.toolTipQI = new System.Windows.Forms.ToolTip(this.components);
            this.panelZaklad = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelFiltr = new System.Windows.Forms.Panel();
            this.checkBoxKodAkce = new System.Windows.Forms.CheckBox();
            this.textBoxFilterAkce = new System.Windows.Forms.TextBox();
            this.checkBoxOnlyStarted = new System.Windows.Forms.CheckBox();
            this.textBoxOrgName = new System.Windows.Forms.TextBox();
            this.labelItemsCount = new System.Windows.Forms.Label();
            this.labItemsCount = new System.Windows.Forms.Label();
            this.labFilterBy = new System.Windows.Forms.Label();
            this.checkBoxNazev = new System.Windows.Forms.CheckBox();
            this.btnLoadQI = new System.Windows.Forms.Button();
            this.textBoxFilterNazev = new System.Windows.Forms.TextBox();
            this.checkBoxAkceSubjektu = new System.Windows.Forms.CheckBox();
            this.lvActionList = new System.Windows.Forms.ListView();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chState = new System.Windows.Forms.ColumnHeader();
            this.chDueStart = new System.Windows.Forms.ColumnHeader();
            this.chDueEnd = new System.Windows.Forms.ColumnHeader();
            this.chRealStart = new System.Windows.Forms.ColumnHeader();
            this.chRealEnd = new System.Windows.Forms.ColumnHeader();
            this.chKod = new System.Windows.Forms.ColumnHeader();
            this.chSubjekt = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.labPopisAkce = new System.Windows.Forms.Label();
            this.richTextBoxPopisAkce = new System.Windows.Forms.RichTextBox();
            this.splitContainerAkce = new System.Windows.Forms.SplitContainer();
            this.panelZaklad.SuspendLayout();
            this.panelFiltr.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAkce)).BeginInit();
            this.splitContainerAkce.Panel1.SuspendLayout();
            this.splitContainerAkce.Panel2.SuspendLayout();
            this.splitContainerAkce.SuspendLayout();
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
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panelFiltr
            // 
            this.panelFiltr.Controls.Add(this.checkBoxKodAkce);
            this.panelFiltr.Controls.Add(this.textBoxFilterAkce);
            this.panelFiltr.Controls.Add(this.checkBoxOnlyStarted);
            this.panelFiltr.Controls.Add(this.textBoxOrgName);
            this.panelFiltr.Controls.Add(this.labelItemsCount);
            this.panelFiltr.Controls.Add(this.labItemsCount);
            this.panelFiltr.Controls.Add(this.labFilterBy);
            this.panelFiltr.Controls.Add(this.checkBoxNazev);
            this.panelFiltr.Controls.Add(this.btnLoadQI);
            this.panelFiltr.Controls.Add(this.textBoxFilterNazev);
            this.panelFiltr.Controls.Add(this.checkBoxAkceSubjektu);
            resources.ApplyResources(this.panelFiltr, "panelFiltr");
            this.panelFiltr.Name = "panelFiltr";
            // 
            // checkBoxKodAkce
            // 
            resources.ApplyResources(this.checkBoxKodAkce, "checkBoxKodAkce");
            this.checkBoxKodAkce.Name = "checkBoxKodAkce";
            this.checkBoxKodAkce.UseVisualStyleBackColor = true;
            // 
            // textBoxFilterAkce
            // 
            resources.ApplyResources(this.textBoxFilterAkce, "textBoxFilterAkce");
            this.textBoxFilterAkce.Name = "textBoxFilterAkce";
            this.textBoxFilterAkce.TextChanged += new System.EventHandler(this.textBoxFilterAkce_TextChanged);
            // 
            // checkBoxOnlyStarted
            // 
            resources.ApplyResources(this.checkBoxOnlyStarted, "checkBoxOnlyStarted");
            this.checkBoxOnlyStarted.Checked = Properties.Settings.Default.SelectAction_OnlyStartedOn;
            this.checkBoxOnlyStarted.DataBindings.Add(new System.Windows.Forms.Binding("Checked", Properties.Settings.Default, "SelectAction_OnlyStartedOn", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxOnlyStarted.Name = "checkBoxOnlyStarted";
            this.checkBoxOnlyStarted.UseVisualStyleBackColor = true;
            // 
            // textBoxOrgName
            // 
            resources.ApplyResources(this.textBoxOrgName, "textBoxOrgName");
            this.textBoxOrgName.Name = "textBoxOrgName";
            this.textBoxOrgName.ReadOnly = true;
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
            // checkBoxNazev
            // 
            resources.ApplyResources(this.checkBoxNazev, "checkBoxNazev");
            this.checkBoxNazev.Name = "checkBoxNazev";
            this.checkBoxNazev.UseVisualStyleBackColor = true;
            // 
            // btnLoadQI
            // 
            resources.ApplyResources(this.btnLoadQI, "btnLoadQI");
            this.btnLoadQI.Name = "btnLoadQI";
            this.btnLoadQI.UseVisualStyleBackColor = true;
            this.btnLoadQI.Click += new System.EventHandler(this.btnLoadQI_Click);
            // 
            // textBoxFilterNazev
            // 
            resources.ApplyResources(this.textBoxFilterNazev, "textBoxFilterNazev");
            this.textBoxFilterNazev.Name = "textBoxFilterNazev";
            this.textBoxFilterNazev.TextChanged += new System.EventHandler(this.textBoxFilterNazev_TextChanged);
            // 
            // checkBoxAkceSubjektu
            // 
            resources.ApplyResources(this.checkBoxAkceSubjektu, "checkBoxAkceSubjektu");
            this.checkBoxAkceSubjektu.Checked = true;
            this.checkBoxAkceSubjektu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAkceSubjektu.Name = "checkBoxAkceSubjektu";
            this.checkBoxAkceSubjektu.UseVisualStyleBackColor = true;
            // 
            // lvActionList
            // 
            resources.ApplyResources(this.lvActionList, "lvActionList");
            this.lvActionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chName,
            this.chState,
            this.chDueStart,
            this.chDueEnd,
            this.chRealStart,
            this.chRealEnd,
            this.chKod,
            this.chSubjekt});
            this.lvActionList.FullRowSelect = true;
            this.lvActionList.GridLines = true;
            this.lvActionList.HideSelection = false;
            this.lvActionList.MultiSelect = false;
            this.lvActionList.Name = "lvActionList";
            this.lvActionList.ShowGroups = false;
            this.lvActionList.UseCompatibleStateImageBehavior = false;
            this.lvActionList.View = System.Windows.Forms.View.Details;
            this.lvActionList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvActionList_ColumnClick);
            this.lvActionList.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvActionList_ItemSelectionChanged);
            this.lvActionList.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lvActionList_RetrieveVirtualItem);
            this.lvActionList.Enter += new System.EventHandler(this.lvActionList_Enter);
            this.lvActionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvActionList_KeyDown);
            this.lvActionList.Leave += new System.EventHandler(this.lvActionList_Leave);
            this.lvActionList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvActionList_MouseDoubleClick);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // chState
            // 
            resources.ApplyResources(this.chState, "chState");
            // 
            // chDueStart
            // 
            resources.ApplyResources(this.chDueStart, "chDueStart");
            // 
            // chDueEnd
            // 
            resources.ApplyResources(this.chDueEnd, "chDueEnd");
            // 
            // chRealStart
            // 
            resources.ApplyResources(this.chRealStart, "chRealStart");
            // 
            // chRealEnd
            // 
            resources.ApplyResources(this.chRealEnd, "chRealEnd");
            // 
            // chKod
            // 
            resources.ApplyResources(this.chKod, "chKod");
            // 
            // chSubjekt
            // 
            resources.ApplyResources(this.chSubjekt, "chSubjekt");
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
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.BackColor = System.Drawing.Color.Transparent;
            this.panelBottom.Controls.Add(this.button2);
            this.panelBottom.Controls.Add(this.button1);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labPopisAkce
            // 
            resources.ApplyResources(this.labPopisAkce, "labPopisAkce");
            this.labPopisAkce.Name = "labPopisAkce";
            // 
            // richTextBoxPopisAkce
            // 
            resources.ApplyResources(this.richTextBoxPopisAkce, "richTextBoxPopisAkce");
            this.richTextBoxPopisAkce.Name = "richTextBoxPopisAkce";
            this.richTextBoxPopisAkce.ReadOnly = true;
            // 
            // splitContainerAkce
            // 
            resources.ApplyResources(this.splitContainerAkce, "splitContainerAkce");
            this.splitContainerAkce.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerAkce.Name = "splitContainerAkce";
            // 
            // splitContainerAkce.Panel1
            // 
            this.splitContainerAkce.Panel1.Controls.Add(this.lvActionList);
            // 
            // splitContainerAkce.Panel2
            // 
            this.splitContainerAkce.Panel2.Controls.Add(this.labPopisAkce);
            this.splitContainerAkce.Panel2.Controls.Add(this.richTextBoxPopisAkce);
            // 
            // SelectAction
            // 
            this.AcceptButton = this.btnLoadQI;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.splitContainerAkce);
            this.Controls.Add(this.panelZaklad);
            this.Controls.Add(this.panelBottom);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::QIOutlookAddIn.Properties.Settings.Default, "SelectActionFormLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Location = global::QIOutlookAddIn.Properties.Settings.Default.SelectActionFormLocation;
            this.Name = "SelectAction";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectAction_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SelectAction_FormClosed);
            this.Shown += new System.EventHandler(this.SelectAction_Shown);
            this.panelZaklad.ResumeLayout(false);
            this.panelFiltr.ResumeLayout(false);
            this.panelFiltr.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.splitContainerAkce.Panel1.ResumeLayout(false);
            this.splitContainerAkce.Panel2.ResumeLayout(false);
            this.splitContainerAkce.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerAkce)).EndInit();
            this.splitContainerAkce.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
