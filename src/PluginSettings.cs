/*
 * Settings dialog for the add-in that loads its values from ThisAddIn.oPlugin, lets the user edit
 * them across five tabs, and writes them back only when closed with OK. PluginSettings_Shown fills
 * the controls, including names of Outlook folders looked up through the MAPI namespace, then
 * calls UpdatePluginInfo for the read-only About fields and SetButtons for control enablement. The
 * CheckedChanged and TextChanged handlers keep enablement in step while the user edits.
 * PluginSettings_FormClosing applies every edit to ThisAddIn.oPlugin and saves, and
 * PluginSettings_FormClosed stores the form size and saves Properties.Settings on every close.
 * Each folder text box holds the folder's display name in Text and its entry ID in Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

using Microsoft.Office.Interop.Outlook;



namespace QIOutlookAddIn
{
    public partial class PluginSettings : Form
    {
        /// <summary>
        /// Holds the manual user name and password while "current Windows login" is checked, so
        /// unchecking can put them back. They start from the saved Properties.Settings values, not
        /// from ThisAddIn.oPlugin.
        /// </summary>
        string UserNameTemp = QIOutlookAddIn.Properties.Settings.Default.QIUserName;
        string UserPassTemp = QIOutlookAddIn.Properties.Settings.Default.QIUserPassword;

        /// <summary>
        /// Builds the controls. The designer code binds Location to the saved
        /// PluginSettingsFormLocation setting and sets it, so the saved position is already applied
        /// when the check below runs.
        /// </summary>
        public PluginSettings()
        {
            this.InitializeComponent();

            // A saved location that is empty, negative, or beyond the virtual screen's width or
            // height is not used; the dialog is centred on its parent instead. For example, a
            // position saved on a second monitor that has since been removed falls outside the
            // virtual screen and triggers centring.
            if (Location == Point.Empty || Location.X > SystemInformation.VirtualScreen.Width || Location.Y > SystemInformation.VirtualScreen.Height || Location.X < 0 || Location.Y < 0)
            {
                StartPosition = FormStartPosition.CenterParent;
            }
        }

        /// <summary>
        /// Recomputes which controls are usable from the two master check boxes. It is called from
        /// both CheckedChanged handlers and at the end of PluginSettings_Shown.
        /// </summary>
        private void SetButtons()
        {
			btnCheckForUpdate.Visible = ThisAddIn.oPlugin.Ladeni;
			// The interval, unit, sync-on-quit and per-type sync boxes are usable only while the
			// sync timer is on.
			numericUpDownSyncTimerInterval.Enabled = checkBoxSyncTimerOn.Checked;
            labelSyncTimerInterval.Enabled = checkBoxSyncTimerOn.Checked;
            comboBoxSyncTimerUnit.Enabled = checkBoxSyncTimerOn.Checked;
            checkBoxSyncOnQuit.Enabled = checkBoxSyncTimerOn.Checked;
            // With the Windows login option the credentials come from the Windows identity, so the
            // manual user name and password boxes are locked.
            textBoxUserName.Enabled = !checkBoxCurrWinLogin.Checked;
            textBoxUserPassword.Enabled = !checkBoxCurrWinLogin.Checked;
            cbSyncCalendarOn.Enabled = checkBoxSyncTimerOn.Checked;
            cbSyncContactsOn.Enabled = checkBoxSyncTimerOn.Checked;
            // The tasks box is touched only for Outlook major version 14 or later. On older
            // versions PluginSettings_Shown has already disabled it, and this guard keeps timer
            // toggling from enabling it again.
            if (ThisAddIn.oPlugin.OutlookMajorVersion >= 14)
                cbSyncTasksOn.Enabled = checkBoxSyncTimerOn.Checked;
        }

        /// <summary>
        /// Fills the read-only About tab and the debug-only buttons. It runs on show, after a
        /// connection test and after a culture change, so it must be safe to repeat.
        /// </summary>
        private void UpdatePluginInfo()
        {
            // version
            textBoxPluginVersion.Text = ThisAddIn.oPlugin.PluginVersion + String.Format(" {0} bit", ThisAddIn.oPlugin.b64bit ? "64" : "32");
            // The build date is shown as day.month.year followed by a 24-hour time with seconds.
            textBoxPluginDate.Text = String.Format("{0:dd.MM.yyyy HH:mm:ss}", ThisAddIn.oPlugin.PluginDate);

            // The culture switch, update-check and log buttons appear only when
            // ThisAddIn.oPlugin.Ladeni is true.
            labelChangeCulture.Visible = ThisAddIn.oPlugin.Ladeni;
            btnCheckForUpdate.Visible = ThisAddIn.oPlugin.Ladeni;
            btnLog.Visible = ThisAddIn.oPlugin.Ladeni;
            textBoxLang.Text = string.Format("Current: {0}, CurrentUI: {1}, Thread: {2}, ThreadUI: {3}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name, Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name);
            // The culture details are logged the first time only. FirstCultureInfo lives on the
            // shared plugin object, so it is logged once across all openings of the dialog, not
            // once per dialog.
            if (ThisAddIn.oPlugin.FirstCultureInfo)
            {
                ThisAddIn.oPlugin.AddStringToLog(string.Format("PluginSettings - check culture - CurrentCulture: {0}, CurrentUICulture: {1}", CultureInfo.CurrentCulture.Name, CultureInfo.CurrentUICulture.Name), false);
                ThisAddIn.oPlugin.FirstCultureInfo = false;
            }

            textBoxCurrentEConnectProxyPath.Text = "";
            // When bComDll is true, the proxy path comes from GetEconnectProxyPath. An empty
            // result is replaced by a localized "not registered" message. Otherwise "---" is
            // shown, because no proxy is used.
            if (ThisAddIn.oPlugin.bComDll)
            {
                string proxyPath = ThisAddIn.oPlugin.GetEconnectProxyPath();
                if (proxyPath != "")
                    textBoxCurrentEConnectProxyPath.Text = proxyPath;
                else
                    textBoxCurrentEConnectProxyPath.Text = ThisAddIn.oPlugin.rs.GetString("strEConnectProxyNotReg");
            }
            else
                textBoxCurrentEConnectProxyPath.Text = "---";

            textBoxCurrentEConnectPath.Text = "";
            // The EConnect path is found in one of two ways. With bComDll it is asked for
            // directly. Otherwise the modules loaded into the Outlook process are listed and the
            // one whose path contains econnect.dll is taken.
            if (ThisAddIn.oPlugin.bComDll)
            {
                string econnectPath = ThisAddIn.oPlugin.GetEconnectPath();
                if (econnectPath != "")
                    textBoxCurrentEConnectPath.Text = econnectPath;
                else
                    textBoxCurrentEConnectPath.Text = ThisAddIn.oPlugin.rs.GetString("strEConnectNotReg");
            }
            else
            {
                try
                {
                    // hMods can hold 1024 module handles. uiSize is the size of one handle in
                    // bytes, so the buffer size passed to EnumProcessModules is 1024 times that.
                    IntPtr[] hMods = new IntPtr[1024];
                    int uiSize = Marshal.SizeOf(hMods[0]);
                    StringBuilder sbPath = new StringBuilder(200);
                    int cbNeeded = 0;

                    textBoxCurrentEConnectPath.Text = "";
                    if (PSapiCls.EnumProcessModules(ThisAddIn.oPlugin.OutlookHandle, hMods, hMods.Length * uiSize, ref cbNeeded))
                    {
                        // cbNeeded is a byte count, so dividing by the handle size gives the
                        // module count; for example, 1600 bytes / 8 = 200 modules. Only the
                        // 1024 that fit in hMods are listed.
                        int uiTotalNumberofModules = Math.Min(cbNeeded / uiSize, hMods.Length);
                        for (int uiCounter = 0; uiCounter < uiTotalNumberofModules; uiCounter++)
                        {
                            // Each module's full path is read into sbPath, which can hold up to
                            // 200 characters. iRet is the number of characters written, and 0
                            // marks a failure, which is skipped.
                            int iRet = PSapiCls.GetModuleFileNameEx(ThisAddIn.oPlugin.OutlookHandle, hMods[uiCounter], sbPath, sbPath.Capacity);

                            if (iRet > 0)
                            {
                                string s = sbPath.ToString(0, iRet);
                                // The match ignores case. The text is overwritten on every match,
                                // so if several modules match, the last one listed is shown.
                                // EConnectProxy.dll does not contain the substring "econnect.dll",
                                // so it is never picked.
                                if (s.ToLower().Contains("econnect.dll"))
                                    textBoxCurrentEConnectPath.Text = s;
                            }
                        }
                    }
                }
                catch { }
            }
         
            textBoxDefaultStore.Text = ThisAddIn.oPlugin.DefaultStoreName + " (" + ThisAddIn.oPlugin.DefaultStorePath + ")";
            textBoxPluginDestPath.Text = ThisAddIn.oPlugin.PluginDLLName;
            // If neither lookup gave a path, the plugin's recorded CurrentEConnectPath is shown
            // instead.
            if (textBoxCurrentEConnectPath.Text == "")
                textBoxCurrentEConnectPath.Text = ThisAddIn.oPlugin.CurrentEConnectPath;
            textBoxCurrentProfile.Text = ThisAddIn.oPlugin.CurrentProfile;
            textBoxCurrentUser.Text = ThisAddIn.oPlugin.CurrentUserName + " <" + ThisAddIn.oPlugin.CurrentUserAddress + ">";
            textBoxConfigPath.Text = ThisAddIn.oPlugin.ConfigLocation;
            textBoxTempDir.Text = ThisAddIn.oPlugin.TempDir;
        }

        private void PluginSettings_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close, including Cancel, so size and location changes are kept even
            // when edits are discarded. Location reaches the settings through the
            // OnPropertyChanged data binding, and Save writes both.
            QIOutlookAddIn.Properties.Settings.Default.PluginSettingsFormSize = this.Size;
            QIOutlookAddIn.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Re-runs SetButtons when the timer is toggled. Setting Checked from code in
        /// PluginSettings_Shown also triggers this.
        /// </summary>
        private void checkBoxSyncTimerOn_CheckedChanged(object sender, EventArgs e)
        {
            SetButtons();
        }

        /// <summary>
        /// Loads all values into the controls when the dialog first appears. The order of the steps
        /// below matters because setting some properties raises handlers.
        /// </summary>
        private void PluginSettings_Shown(object sender, EventArgs e)
        {
            // The MAPI namespace is used below to turn stored folder entry IDs into display names.
            NameSpace oNS = ThisAddIn.oPlugin.oOutlook.GetNamespace("MAPI");

            Icon = QIOutlookAddIn.Properties.Resources.FormIcon;

            // upravi velikost formu od doleniho okraje ovládacích prvků do dolního okraje
            MinimumSize = new System.Drawing.Size(MinimumSize.Width, ThisAddIn.GetControlLocInForm(labelMarkBottom).Y + labelMarkBottom.Size.Height + labelMarkBottom.Margin.Bottom + panelBottom.Margin.Top + panelBottom.Size.Height + Padding.Bottom + (Height - ClientSize.Height));
            // Minimum and maximum height are set to the same value, so only the width can be
            // resized. The value is the bottom of labelMarkBottom plus its margin, the bottom
            // panel with its margin, the form padding and the non-client border (Height minus
            // ClientSize.Height). For example, 400 + 13 + 3 + 3 + 40 + 0 + 39 gives 498.
            MaximumSize = new System.Drawing.Size(MaximumSize.Width, ThisAddIn.GetControlLocInForm(labelMarkBottom).Y + labelMarkBottom.Size.Height + labelMarkBottom.Margin.Bottom + panelBottom.Margin.Top + panelBottom.Size.Height + Padding.Bottom + (Height - ClientSize.Height));
            Height = ThisAddIn.GetControlLocInForm(labelMarkBottom).Y + labelMarkBottom.Size.Height + labelMarkBottom.Margin.Bottom + panelBottom.Margin.Top + panelBottom.Size.Height + Padding.Bottom + (Height - ClientSize.Height);

            // A saved size from an earlier session replaces the computed one. WinForms clamps Size
            // to MinimumSize and MaximumSize, so in practice only the saved width takes effect.
            // Any error here is ignored and the computed size is kept.
            try
            {
                // obnovi velikost formu naposledy nastavenou uzivatelem
                if (QIOutlookAddIn.Properties.Settings.Default.PluginSettingsFormSize != Size.Empty)
                    Size = QIOutlookAddIn.Properties.Settings.Default.PluginSettingsFormSize;
            }
            catch { }

            textBoxServerName.Text = ThisAddIn.oPlugin.QIServerName;
            textBoxServerPort.Text = ThisAddIn.oPlugin.QIServerPort;
            // Credentials are filled in before checkBoxCurrWinLogin is set further down. If that
            // raises checkBoxCurrWinLogin_CheckedChanged, the handler stashes these loaded values
            // into UserNameTemp and UserPassTemp.
            textBoxUserName.Text = ThisAddIn.oPlugin.QIUserName;
            textBoxUserPassword.Text = ThisAddIn.oPlugin.QIUserPassword;
            // The stored entry ID goes into Tag. The name lookup throws for an empty or unknown
            // ID, and an empty name is shown in that case. Setting a non-empty Text raises
            // TextChanged, which enables the matching clean button.
            textBoxSelectedCalendar.Tag = ThisAddIn.oPlugin.konfSyncCalendarFolderID;
            try
            {
                textBoxSelectedCalendar.Text = oNS.GetFolderFromID(ThisAddIn.oPlugin.konfSyncCalendarFolderID).Name;
            }
            catch
            {
                textBoxSelectedCalendar.Text = "";
            }
            textBoxSelectedContact.Tag = ThisAddIn.oPlugin.konfSyncContactFolderID;
            try
            {
                textBoxSelectedContact.Text = oNS.GetFolderFromID(ThisAddIn.oPlugin.konfSyncContactFolderID).Name;
            }
            catch
            {
                textBoxSelectedContact.Text = "";
            }
            textBoxSelectedTask.Tag = ThisAddIn.oPlugin.konfSyncTaskFolderID;
            try
            {
                textBoxSelectedTask.Text = oNS.GetFolderFromID(ThisAddIn.oPlugin.konfSyncTaskFolderID).Name;
            }
            catch
            {
                textBoxSelectedTask.Text = "";
            }
            // Setting Checked may raise checkBoxCurrWinLogin_CheckedChanged. If the saved value is
            // true, the user name box is replaced by the Windows identity name and the password is
            // cleared.
            checkBoxCurrWinLogin.Checked = ThisAddIn.oPlugin.QICurrWinLogin;
            textBoxEConnectPath.Text = ThisAddIn.oPlugin.QIEConnectLibrariesPath;
            checkBoxSyncTimerOn.Checked = ThisAddIn.oPlugin.SyncTimerOn;
            // NumericUpDown rejects values outside 0 to 99999. SelectedIndex on the combo boxes
            // must be -1 or a valid item index.
            numericUpDownSyncTimerInterval.Value = ThisAddIn.oPlugin.SyncTimerInterval;
            comboBoxSyncTimerUnit.SelectedIndex = ThisAddIn.oPlugin.SyncTimerUnit;
            checkBoxSyncOnQuit.Checked = ThisAddIn.oPlugin.SyncOnQuit;
            cbSendEmailFormatted.Checked = ThisAddIn.oPlugin.SendEmailFormatted;
			cbSaveAttachments.Checked = ThisAddIn.oPlugin.SaveAttachments;
            cbPrecheckPerson.Checked = ThisAddIn.oPlugin.PrecheckPerson;
            textBoxPluginInstPath.Text = ThisAddIn.oPlugin.oInstallHelper.PluginInstPath;
            // The selected sync types are kept as a bit mask in a string: 1 calendar, 2 contacts,
            // 4 tasks. An empty string means calendar only. For example, "5" gives 5 & 1 = 1
            // (calendar on), 5 & 2 = 0 (contacts off) and 5 & 4 = 4 (tasks on).
            int syncMask = ThisAddIn.oPlugin.SyncTimerSelectedSync == "" ? 1 : int.Parse(ThisAddIn.oPlugin.SyncTimerSelectedSync);
            cbSyncCalendarOn.Checked = (syncMask & 1) == 1;
            cbSyncContactsOn.Checked = (syncMask & 2) == 2;
            cbSyncTasksOn.Checked = (syncMask & 4) == 4;
            // Task folders are not offered before Outlook major version 14. This runs after the
            // task text was set, so it also disables the clean button that TextChanged may have
            // just enabled.
            if (ThisAddIn.oPlugin.OutlookMajorVersion < 14)
            {
                cbSyncTasksOn.Enabled = false;
                textBoxSelectedTask.Enabled = false;
                btnSelectTask.Enabled = false;
                btnCleanTask.Enabled = false;
            }

            // The autocomplete lists reuse the history collections saved in Properties.Settings.
            // PluginSettings_FormClosing adds new entries to these same collections.
            textBoxServerName.AutoCompleteCustomSource = QIOutlookAddIn.Properties.Settings.Default.PluginSettingsServerNameHistory;
            textBoxServerPort.AutoCompleteCustomSource = QIOutlookAddIn.Properties.Settings.Default.PluginSettingsServerPortHistory;
            textBoxEConnectPath.AutoCompleteCustomSource = QIOutlookAddIn.Properties.Settings.Default.PluginSettingsEConnectPathHistory;
            cbActionSearchDefaultItem.SelectedIndex = ThisAddIn.oPlugin.ActionSearchDefaultItem;
            cbDocumentSearchDefaultItem.SelectedIndex = ThisAddIn.oPlugin.DocumentSearchDefaultItem;

            // SetButtons is called even though setting checkBoxSyncTimerOn may already have run
            // it, because CheckedChanged does not fire when the loaded value equals the default.
            UpdatePluginInfo();
            SetButtons();

            ActiveControl = textBoxServerName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// Lets the user pick the folder holding the EConnect libraries. The description shows
        /// whether this process is 64-bit or 32-bit, along with the two DLL names.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();

            folderBrowserDialog1.SelectedPath = textBoxEConnectPath.Text;
            folderBrowserDialog1.Description = String.Format(ThisAddIn.oPlugin.rs.GetString("strSelectFolder"), System.Environment.Is64BitProcess ? "64bit" : "32bit", "EConnect.dll", "EConnectProxy.dll");

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxEConnectPath.Text = folderBrowserDialog1.SelectedPath;
                // A picked path is given a trailing backslash if it lacks one. For example, C:\Lib
                // becomes C:\Lib\, while a drive root such as C:\ already ends with one and is
                // left unchanged.
                if (textBoxEConnectPath.Text != "" && !textBoxEConnectPath.Text.EndsWith("\\"))
                    textBoxEConnectPath.Text = textBoxEConnectPath.Text + "\\";
            }
        }

        /// <summary>
        /// Tests the connection with the values currently in the boxes, even if they are unsaved.
        /// The calendar entry ID comes from the Tag. Errors go to ThisAddIn.DoException and the
        /// dialog stays open.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                ThisAddIn.oPlugin.TestConnectionQI(textBoxServerName.Text, textBoxServerPort.Text, textBoxUserName.Text, textBoxUserPassword.Text, checkBoxCurrWinLogin.Checked, textBoxEConnectPath.Text, (string)textBoxSelectedCalendar.Tag);

                // Refreshes the About tab so it shows the paths and state after the test.
                UpdatePluginInfo();
            }
            catch (System.Exception ex)
            {
                ThisAddIn.DoException(ex, "", false);
            }
        }

        /// <summary>
        /// Debug-only switch that cycles the plugin culture. LCID 1029 moves to sk-SK, 1051 to
        /// en-US, and any other value to cs-CZ, so repeated clicks go round the three cultures.
        /// </summary>
        private void labelChangeCulture_Click(object sender, EventArgs e)
        {
            switch (ThisAddIn.oPlugin.pluginCulture.LCID)
            {
                case 1029:
                    ThisAddIn.oPlugin.pluginCulture = CultureInfo.CreateSpecificCulture("sk-SK");
                    break;
                case 1051:
                    ThisAddIn.oPlugin.pluginCulture = CultureInfo.CreateSpecificCulture("en-US");
                    break;
                default:
                    ThisAddIn.oPlugin.pluginCulture = CultureInfo.CreateSpecificCulture("cs-CZ");
                    break;
            }

            MessageBox.Show("Change culture: " + ThisAddIn.oPlugin.pluginCulture.DisplayName + " (" + ThisAddIn.oPlugin.pluginCulture.Name + " - " + ThisAddIn.oPlugin.pluginCulture.LCID + ")");

            // After the new culture is announced, the plugin's shared values and culture are
            // reapplied, then the About tab is rebuilt with the new culture names.
            ThisAddIn.oPlugin.SetPublicVars(true);
            ThisAddIn.oPlugin.SetPluginCulture(true);
            UpdatePluginInfo();
        }


        /// <summary>
        /// Picks the plugin installation folder. The same trailing-backslash rule as the EConnect
        /// browse applies.
        /// </summary>
        private void btnBrowsePlugin_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();

            folderBrowserDialog1.SelectedPath = textBoxPluginInstPath.Text;
            folderBrowserDialog1.Description = String.Format(ThisAddIn.oPlugin.rs.GetString("strSelectPluginInstPath"), "QI Outlook plugin");

            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxPluginInstPath.Text = folderBrowserDialog1.SelectedPath;
                if (textBoxPluginInstPath.Text != "" && !textBoxPluginInstPath.Text.EndsWith("\\"))
                    textBoxPluginInstPath.Text = textBoxPluginInstPath.Text + "\\";
            }
        }

        /// <summary>
        /// Applies edits only when the dialog is closing with OK, which btnOK and the Enter key
        /// (AcceptButton) produce. Any other close leaves ThisAddIn.oPlugin unchanged.
        /// </summary>
        private void PluginSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                try
                {
                    // If the installation path is not accepted, closing is cancelled and nothing
                    // else is applied.
                    if (ThisAddIn.oPlugin.oInstallHelper.SetPluginInstPath(textBoxPluginInstPath.Text, false))
                    {
                        // A change to server, port, user, password or login mode drops any live
                        // connection and clears SyncCalendarFolderID. This happens before the new
                        // values are stored.
                        if (ThisAddIn.oPlugin.QIServerName != textBoxServerName.Text || ThisAddIn.oPlugin.QIServerPort != textBoxServerPort.Text ||
                            ThisAddIn.oPlugin.QIUserName != textBoxUserName.Text || ThisAddIn.oPlugin.QIUserPassword != textBoxUserPassword.Text || ThisAddIn.oPlugin.QICurrWinLogin != checkBoxCurrWinLogin.Checked)
                        {
                            if (ThisAddIn.oPlugin.QIConnected)
                                ThisAddIn.oPlugin.DisconnectQI(false, true, false);
                            ThisAddIn.oPlugin.SyncCalendarFolderID = "";
                        }

                        ThisAddIn.oPlugin.QIServerName = textBoxServerName.Text;
                        ThisAddIn.oPlugin.QIServerPort = textBoxServerPort.Text;
                        ThisAddIn.oPlugin.QIUserName = textBoxUserName.Text;
                        // A folder Tag that is null is stored as an empty string.
                        ThisAddIn.oPlugin.konfSyncCalendarFolderID = (string)textBoxSelectedCalendar.Tag == null ? "" : (string)textBoxSelectedCalendar.Tag;
                        ThisAddIn.oPlugin.konfSyncContactFolderID = (string)textBoxSelectedContact.Tag == null ? "" : (string)textBoxSelectedContact.Tag;
                        ThisAddIn.oPlugin.konfSyncTaskFolderID = (string)textBoxSelectedTask.Tag == null ? "" : (string)textBoxSelectedTask.Tag;
                        ThisAddIn.oPlugin.QIUserPassword = textBoxUserPassword.Text;
                        ThisAddIn.oPlugin.QICurrWinLogin = checkBoxCurrWinLogin.Checked;
                        ThisAddIn.oPlugin.QIEConnectLibrariesPath = textBoxEConnectPath.Text;
                        ThisAddIn.oPlugin.SyncTimerOn = checkBoxSyncTimerOn.Checked;
                        ThisAddIn.oPlugin.SyncTimerInterval = (int)numericUpDownSyncTimerInterval.Value;
                        ThisAddIn.oPlugin.SyncTimerUnit = comboBoxSyncTimerUnit.SelectedIndex;
                        ThisAddIn.oPlugin.SyncOnQuit = checkBoxSyncOnQuit.Checked;
                        ThisAddIn.oPlugin.SendEmailFormatted = cbSendEmailFormatted.Checked;
                        ThisAddIn.oPlugin.SaveAttachments = cbSaveAttachments.Checked;
                        ThisAddIn.oPlugin.PrecheckPerson = cbPrecheckPerson.Checked;
                        
                        ThisAddIn.oPlugin.ActionSearchDefaultItem = cbActionSearchDefaultItem.SelectedIndex;
                        ThisAddIn.oPlugin.DocumentSearchDefaultItem = cbDocumentSearchDefaultItem.SelectedIndex;

                        // The sync mask is rebuilt only while the timer is on. With the timer off,
                        // the previously stored mask is kept as it is. For example, calendar and
                        // tasks checked give 1 + 4 = 5, stored as "5".
                        if (checkBoxSyncTimerOn.Checked)
                        {
                            ThisAddIn.oPlugin.SyncTimerSelectedSync = "";
                            int mask = 0;
                            if (cbSyncCalendarOn.Checked)
                                mask++;
                            if (cbSyncContactsOn.Checked)
                                mask = mask + 2;
                            if (cbSyncTasksOn.Checked)
                                mask = mask + 4;
                            ThisAddIn.oPlugin.SyncTimerSelectedSync = mask.ToString();
                        }

                        // Non-empty values not already in a list are added to the autocomplete
                        // history, so duplicates are skipped. The collections are then assigned to
                        // Properties.Settings, which PluginSettings_FormClosed writes with Save.
                        if (textBoxServerName.Text != "" && !textBoxServerName.AutoCompleteCustomSource.Contains((textBoxServerName.Text)))
                            textBoxServerName.AutoCompleteCustomSource.Add(textBoxServerName.Text);
                        QIOutlookAddIn.Properties.Settings.Default.PluginSettingsServerNameHistory = textBoxServerName.AutoCompleteCustomSource;

                        if (textBoxServerPort.Text != "" && !textBoxServerPort.AutoCompleteCustomSource.Contains((textBoxServerPort.Text)))
                            textBoxServerPort.AutoCompleteCustomSource.Add(textBoxServerPort.Text);
                        QIOutlookAddIn.Properties.Settings.Default.PluginSettingsServerPortHistory = textBoxServerPort.AutoCompleteCustomSource;

                        if (textBoxEConnectPath.Text != "" && !textBoxEConnectPath.AutoCompleteCustomSource.Contains((textBoxEConnectPath.Text)))
                            textBoxEConnectPath.AutoCompleteCustomSource.Add(textBoxEConnectPath.Text);
                        QIOutlookAddIn.Properties.Settings.Default.PluginSettingsEConnectPathHistory = textBoxEConnectPath.AutoCompleteCustomSource;

                        // The plugin settings are saved first, then the password is passed on
                        // separately through SetUserPassword.
                        ThisAddIn.oPlugin.SaveSettings();
                        ThisAddIn.oPlugin.SetUserPassword(textBoxUserPassword.Text);
                    }
                    else
                        e.Cancel = true;
                }
                catch (System.Exception ex)
                {
                    // The error is shown and the dialog stays open, so settings are not left
                    // partly applied without notice.
                    ThisAddIn.DoException(ex, "", false);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Debug-only button that does something only on the sync folders tab, index 2. There it
        /// lists the configured and the active calendar, contact and task folder IDs. On other tabs
        /// it does nothing.
        /// </summary>
        private void btnCheckForUpdate_Click(object sender, EventArgs e)
        {
            string s;

            switch (tabControlKonfigurace.SelectedIndex)
            {
				case 2:
					s = "konf\n";
					s = s + "kalendar - " + ThisAddIn.oPlugin.konfSyncCalendarFolderID + "\n";
					s = s + "kontakty - " + ThisAddIn.oPlugin.konfSyncContactFolderID + "\n";
					s = s + "ukoly - " + ThisAddIn.oPlugin.konfSyncTaskFolderID + "\n";
					s = s + "\nsync\n";
					s = s + "kalendar - " + ThisAddIn.oPlugin.SyncCalendarFolderID + "\n";
					s = s + "kontakty - " + ThisAddIn.oPlugin.SyncContactFolderID + "\n";
					s = s + "ukoly - " + ThisAddIn.oPlugin.SyncTaskFolderID + "\n";
					MessageBox.Show(s);
					break;
            }
            


        }

        /// <summary>
        /// Shows the help text for the current tab. Indexes 0 to 4 follow the order the tabs are
        /// added to tabControlKonfigurace: connection, timer, sync folders, options, about.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            String s = ThisAddIn.oPlugin.rs.GetString("strHelp");

            switch (tabControlKonfigurace.SelectedIndex)
            {
                case 0:
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strHelpConfigConnection"), s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                case 1:
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strHelpConfigTime"), s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
				case 2:
					MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strHelpConfigPageInit"), s, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
				case 3:
                    MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strHelpConfigOtherSettings"), s, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
				case 4:
					MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strHelpConfigAbout"), s, MessageBoxButtons.OK, MessageBoxIcon.Information);
					break;
			}
        }

        /// <summary>
        /// Swaps the credentials when the login mode changes. SetButtons runs first so the boxes
        /// are locked or unlocked before their text changes.
        /// </summary>
        private void checkBoxCurrWinLogin_CheckedChanged(object sender, EventArgs e)
        {
            SetButtons();
            if (!checkBoxCurrWinLogin.Checked)
            {
                // Turning Windows login off restores the manual name and password stashed when it
                // was turned on, or the saved settings values if it was never on.
                textBoxUserName.Text = UserNameTemp != "" ? UserNameTemp : "";
                textBoxUserPassword.Text = UserPassTemp != "" ? UserPassTemp : "";
            }
            else
            {
                // Turning Windows login on stashes whatever is typed, shows the Windows identity
                // name and clears the password.
                UserNameTemp = textBoxUserName.Text;
                UserPassTemp = textBoxUserPassword.Text;
                textBoxUserName.Text = ThisAddIn.oPlugin.windowsIdentityName;
                textBoxUserPassword.Text = "";
            }
        }
        /// <summary>
        /// Shows the in-memory plugin log in a modal viewer. The viewer is disposed in finally even
        /// if showing it throws.
        /// </summary>
        private void btnLog_Click(object sender, EventArgs e)
        {
            HTMLView formHTMLView = new HTMLView();
            try
            {
                formHTMLView.Text = "QI Outlook plugin log";
                formHTMLView.Icon = QIOutlookAddIn.Properties.Resources.FormIcon;
                formHTMLView.richTextBoxText.Text = ThisAddIn.oPlugin.memoLog;
                formHTMLView.ShowDialog();
            }
            finally
            {
                formHTMLView.Dispose();
            }
        }

        /// <summary>
        /// Opens a folder picker limited to the IPM.Appointment class, preselected with the current
        /// calendar name and, when a Tag is present, its entry ID.
        /// </summary>
        private void btnSelectCalendar_Click(object sender, EventArgs e)
        {
            SelectFolder frm = new SelectFolder("IPM.Appointment");
            if (textBoxSelectedCalendar.Text != "")
            {
                frm.SelectedFolder = textBoxSelectedCalendar.Text;
                if (textBoxSelectedCalendar.Tag != null)
                    frm.SelectedFolderEntryId = (string)textBoxSelectedCalendar.Tag;
            }
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // A pick is applied only when the folder name is non-empty, the current Tag is not
                // null, and the entry ID differs from the current one. The user must then confirm
                // in a hard-coded prompt before CreateCalendarProps is called for the new folder.
                if (frm.SelectedFolder != "" && (string)textBoxSelectedCalendar.Tag != null && (string)textBoxSelectedCalendar.Tag != frm.SelectedFolderEntryId)
                {
                    if (MessageBox.Show("Chcete opravdu změnit synchronizovaný kalendář?", "Změna kalendáře", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        textBoxSelectedCalendar.Text = frm.SelectedFolder;
                        textBoxSelectedCalendar.Tag = frm.SelectedFolderEntryId;
						ThisAddIn.oPlugin.CreateCalendarProps(frm.SelectedFolderEntryId);
                    }
                }
            }
            frm.Dispose();
        }

        /// <summary>
        /// Looks up the folder whose entry ID is in the calendar Tag, with an empty store ID. It
        /// shows a fixed message if the lookup returns null, otherwise the folder's EntryID.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            NameSpace oNS = ThisAddIn.oPlugin.oOutlook.GetNamespace("MAPI");
            MAPIFolder folderKalendar = oNS.GetFolderFromID((string)textBoxSelectedCalendar.Tag, "");

            if (folderKalendar == null)
                MessageBox.Show("chyba", "chyba", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show(folderKalendar.EntryID, "vpoho", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Prepares the selected calendar folder. The prompt offers Yes, No and Cancel, and only
        /// Yes calls InitCalendar with the entry ID from the Tag.
        /// </summary>
        private void btnCleanCalendar_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strOutlookCalendarPreparation"), "QI Outlook plugin", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                ThisAddIn.oPlugin.InitCalendar((string)textBoxSelectedCalendar.Tag);
        }

		/// <summary>
		/// Works the same as btnSelectCalendar_Click, but for folders of the IPM.Contact class, and
		/// calls CreateContactsProps after confirmation.
		/// </summary>
		private void btnSelectContact_Click(object sender, EventArgs e)
		{
			SelectFolder frm = new SelectFolder("IPM.Contact");
			if (textBoxSelectedContact.Text != "")
			{
				frm.SelectedFolder = textBoxSelectedContact.Text;
                if (textBoxSelectedContact.Tag != null)
                    frm.SelectedFolderEntryId = (string)textBoxSelectedContact.Tag;
			}
			if (frm.ShowDialog() == DialogResult.OK)
			{
				if (frm.SelectedFolder != "" && (string)textBoxSelectedContact.Tag != null && (string)textBoxSelectedContact.Tag != frm.SelectedFolderEntryId)
				{
					if (MessageBox.Show("Chcete opravdu změnit složku pro synchronizaci kontaktů?", "Změna složky kontaktů", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						textBoxSelectedContact.Text = frm.SelectedFolder;
						textBoxSelectedContact.Tag = frm.SelectedFolderEntryId;
						ThisAddIn.oPlugin.CreateContactsProps(frm.SelectedFolderEntryId);
					}
				}
			}
			frm.Dispose();
		}

		/// <summary>
		/// Works the same as btnSelectCalendar_Click, but for IPM.Task folders, and calls
		/// CreateTasksProps after confirmation.
		/// </summary>
		private void btnSelectTask_Click(object sender, EventArgs e)
		{
			SelectFolder frm = new SelectFolder("IPM.Task");
			if (textBoxSelectedTask.Text != "")
			{
				frm.SelectedFolder = textBoxSelectedTask.Text;
                if (textBoxSelectedTask.Tag != null)
                    frm.SelectedFolderEntryId = (string)textBoxSelectedTask.Tag;
			}
			if (frm.ShowDialog() == DialogResult.OK)
			{
				if (frm.SelectedFolder != "" && (string)textBoxSelectedTask.Tag != null && (string)textBoxSelectedTask.Tag != frm.SelectedFolderEntryId)
				{
					if (MessageBox.Show("Chcete opravdu změnit složku pro synchronizaci úkolů?", "Změna složky úkolů", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						textBoxSelectedTask.Text = frm.SelectedFolder;
						textBoxSelectedTask.Tag = frm.SelectedFolderEntryId;
						ThisAddIn.oPlugin.CreateTasksProps(frm.SelectedFolderEntryId);
					}
				}
			}
			frm.Dispose();
		}

		/// <summary>
		/// Only Yes runs InitContacts on the contact folder whose entry ID is in the Tag.
		/// </summary>
		private void btnCleanContact_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strOutlookContactsPreparation"), "QI Outlook plugin", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
				ThisAddIn.oPlugin.InitContacts((string)textBoxSelectedContact.Tag);
		}

        /// <summary>
        /// The clean button is usable only while a folder name is shown. The text box is read-only,
        /// so its text changes only from PluginSettings_Shown and the select handler.
        /// </summary>
        private void textBoxSelectedCalendar_TextChanged(object sender, EventArgs e)
        {
            btnCleanCalendar.Enabled = (sender as System.Windows.Forms.TextBox).Text != "";
        }

        private void textBoxSelectedContact_TextChanged(object sender, EventArgs e)
        {
            btnCleanContact.Enabled = (sender as System.Windows.Forms.TextBox).Text != "";
        }

        private void textBoxSelectedTask_TextChanged(object sender, EventArgs e)
        {
            btnCleanTask.Enabled = (sender as System.Windows.Forms.TextBox).Text != "";
        }

        /// <summary>
        /// Only Yes runs InitTasks on the task folder whose entry ID is in the Tag.
        /// </summary>
        private void btnCleanTask_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(ThisAddIn.oPlugin.rs.GetString("strOutlookTasksPreparation"), "QI Outlook plugin", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                ThisAddIn.oPlugin.InitTasks((string)textBoxSelectedTask.Tag);
        }
    }
}
