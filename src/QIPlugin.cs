/*
 * Holds the add-in's shared state and services: settings kept in the application settings, a QI
 * connection, an in-memory text log, and helpers for Outlook windows and addresses. The
 * constructor loads settings, works out the about values, applies the culture, points the active
 * explorer's selection and folder events at a ribbon refresh, and calls StartSyncTimer. Shutdown
 * may sync, then forces the connection closed and saves the settings. The connection is
 * reference-counted: each successful ConnectQI adds one user, each DisconnectQI removes one, and
 * the link closes at zero or when forced. Native results pass through CheckQIError or CallMacro,
 * which log the last error text and may show it.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using QIOutlookAddIn.Properties;

namespace QIOutlookAddIn
{
    /// <summary>
    /// The plug-in core behind ThisAddIn.oPlugin: settings, QI connection, log, Outlook windows and
    /// the jobs the ribbons start.
    /// </summary>
    public partial class QIPlugin
    {
        /// <summary>
        /// Used as the caption of every message box shown in this class.
        /// </summary>
        public const string PluginTitle = "QI Outlook plugin";

        // connection
        public string QIServerName, QIServerPort, QIUserName, QIUserPassword, QIEConnectLibrariesPath;
        public bool QICurrWinLogin;
        public bool bComDll;
        /// <summary>
        /// Created by Connect only when bComDll is set, and used only on that path; it stays null
        /// otherwise.
        /// </summary>
        public EConnectProxy.TEConnect EConnCls;
        public bool QIConnected;
        /// <summary>
        /// Successful ConnectQI calls not yet matched by DisconnectQI; it is reset to 0 whenever
        /// the connection closes.
        /// </summary>
        private int iConnectCount;
        public bool MacroGetPopisAkceExists = true;

        // sync and options
        public string konfSyncCalendarFolderID, konfSyncContactFolderID, konfSyncTaskFolderID;
        /// <summary>
        /// These folder IDs start empty; LoadSettings and SaveSettings neither read nor write them,
        /// unlike the konf* values.
        /// </summary>
        public string SyncCalendarFolderID = "", SyncContactFolderID = "", SyncTaskFolderID = "";
        public bool SyncTimerOn, SyncOnQuit;
        public int SyncTimerInterval, SyncTimerUnit;
        public string SyncTimerSelectedSync;
        public bool SendEmailFormatted, SaveAttachments, PrecheckPerson;
        public int ActionSearchDefaultItem, DocumentSearchDefaultItem;
        public bool QISyncRuns;

        // log, culture, about
        public bool Ladeni;
        /// <summary>
        /// Each entry is one line: a "yyyy-MM-dd HH:mm:ss" timestamp, a space, the text and a
        /// newline.
        /// </summary>
        public string memoLog = "";
        public bool FirstCultureInfo = true;
        public ResourceManager rs;
        public CultureInfo pluginCulture;
        public string PluginVersion, PluginDLLName, CurrentEConnectPath, CurrentProfile, CurrentUserName, CurrentUserAddress;
        public string DefaultStoreName, DefaultStorePath, ConfigLocation, TempDir, windowsIdentityName;
        public DateTime PluginDate;
        public bool b64bit;
        public int OutlookMajorVersion;
        /// <summary>
        /// Holds the handle of the current process from Process.GetCurrentProcess, not a window
        /// handle.
        /// </summary>
        public IntPtr OutlookHandle;
        public InstallHelper.OutlookInstHelper oInstallHelper;

        // Outlook
        public Microsoft.Office.Interop.Outlook.Application oOutlook;
        public Explorer oActiveExplorer;
        public Ribbon oXMLRibbon;
        public ExplorerRibbon oExplRibbon;

        public Microsoft.Office.Interop.Outlook.Application Application { get { return oOutlook; } }

        /// <summary>
        /// The order matters: LoadSettings must run before SetPublicVars, because GetEconnectPath
        /// reads QIEConnectLibrariesPath, and bComDll must be set before anything connects.
        /// </summary>
        public QIPlugin(Microsoft.Office.Interop.Outlook.Application application)
        {
            oOutlook = application;
            rs = new ResourceManager("QIOutlookAddIn.Properties.Resources", typeof(QIPlugin).Assembly);
            pluginCulture = CultureInfo.CurrentUICulture;
            b64bit = Environment.Is64BitProcess;
            // the proxy bridges a 64-bit Outlook to the 32-bit EConnect.dll
            bComDll = b64bit;
            LoadSettings();
            SetPublicVars(false);
            SetPluginCulture(false);
            // ActiveExplorer can be null when Outlook starts without a window; then no events are
            // hooked and GetExplorerSelection returns null.
            oActiveExplorer = oOutlook.ActiveExplorer();
            if (oActiveExplorer != null)
            {
                oActiveExplorer.SelectionChange += oActiveExplorer_SelectionChange;
                // FolderSwitch takes no arguments, like SelectionChange, so the same handler
                // refreshes the ribbon for both.
                oActiveExplorer.FolderSwitch += oActiveExplorer_SelectionChange;
            }
            StartSyncTimer();
            AddStringToLog("Plugin started: " + PluginVersion, false);
        }

        /// <summary>
        /// Runs when Outlook quits: sync on quit, the connection closed, the settings saved.
        /// </summary>
        public void Shutdown()
        {
            // Sync on quit runs only when the timer sync is also on.
            if (SyncOnQuit && SyncTimerOn)
                DoQISynchronization(true);
            // bQuit closes the link whatever the user count is.
            DisconnectQI(false, false, true);
            SaveSettings();
        }

        #region Settings

        private void LoadSettings()
        {
            Settings s = Settings.Default;
            // Mono's settings provider saves a value still at its default as empty text (so
            // "localhost" came back ""); set once, every value is saved as it is.
            foreach (SettingsProperty sp in s.Properties)
                s[sp.Name] = s[sp.Name];
            // The password is read through GetUserPassword, not taken as stored.
            QIServerName = s.QIServerName; QIServerPort = s.QIServerPort; QIUserName = s.QIUserName;
            // An empty stored value gives an empty password with no decryption; a value that is
            // not Base64, or was protected for another Windows user, throws out of LoadSettings.
            QIUserPassword = GetUserPassword(s.QIUserPassword);
            QICurrWinLogin = s.QICurrWinLogin; QIEConnectLibrariesPath = s.QIEConnectLibrariesPath;
            konfSyncCalendarFolderID = s.konfSyncCalendarFolderID; konfSyncContactFolderID = s.konfSyncContactFolderID; konfSyncTaskFolderID = s.konfSyncTaskFolderID;
            SyncTimerOn = s.SyncTimerOn; SyncTimerInterval = s.SyncTimerInterval; SyncTimerUnit = s.SyncTimerUnit; SyncOnQuit = s.SyncOnQuit;
            SyncTimerSelectedSync = s.SyncTimerSelectedSync;
            SendEmailFormatted = s.SendEmailFormatted; SaveAttachments = s.SaveAttachments; PrecheckPerson = s.PrecheckPerson;
            ActionSearchDefaultItem = s.ActionSearchDefaultItem; DocumentSearchDefaultItem = s.DocumentSearchDefaultItem;
            Ladeni = s.Ladeni;
        }

        /// <summary>
        /// Stores every setting but the password (SetUserPassword) and restarts the sync timer.
        /// </summary>
        public void SaveSettings()
        {
            Settings s = Settings.Default;
            s.QIServerName = QIServerName; s.QIServerPort = QIServerPort; s.QIUserName = QIUserName;
            s.QICurrWinLogin = QICurrWinLogin; s.QIEConnectLibrariesPath = QIEConnectLibrariesPath;
            s.konfSyncCalendarFolderID = konfSyncCalendarFolderID; s.konfSyncContactFolderID = konfSyncContactFolderID; s.konfSyncTaskFolderID = konfSyncTaskFolderID;
            s.SyncTimerOn = SyncTimerOn; s.SyncTimerInterval = SyncTimerInterval; s.SyncTimerUnit = SyncTimerUnit; s.SyncOnQuit = SyncOnQuit;
            s.SyncTimerSelectedSync = SyncTimerSelectedSync;
            s.SendEmailFormatted = SendEmailFormatted; s.SaveAttachments = SaveAttachments; s.PrecheckPerson = PrecheckPerson;
            s.ActionSearchDefaultItem = ActionSearchDefaultItem; s.DocumentSearchDefaultItem = DocumentSearchDefaultItem;
            s.Save();
            // Restarting the timer after saving puts changed interval or unit settings into
            // effect.
            StartSyncTimer();
        }

        /// <summary>
        /// The password is kept encrypted for the current user.
        /// </summary>
        public void SetUserPassword(string sPassword)
        {
            QIUserPassword = sPassword;
            // Stores Base64 text of the UTF-8 bytes protected by DPAPI for the current Windows
            // user, so only that user can read it back. An empty password stays "", which matches
            // the shortcut in GetUserPassword. The value is saved at once, apart from
            // SaveSettings.
            Settings.Default.QIUserPassword = sPassword == "" ? "" : Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(sPassword), null, DataProtectionScope.CurrentUser));
            Settings.Default.Save();
        }

        private static string GetUserPassword(string sStored)
        {
            // The exact reverse of SetUserPassword: Base64 decode, DPAPI unprotect for the current
            // user, then UTF-8 decode.
            return sStored == "" ? "" : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(sStored), null, DataProtectionScope.CurrentUser));
        }

        public void ShowPluginSettings()
        {
            // The helper gets its localized message texts first, then looks up the install path
            // before the settings dialog opens. The using block disposes the dialog when it
            // closes.
            oInstallHelper = new InstallHelper.OutlookInstHelper(PluginTitle, "QIOutlookAddIn", rs.GetString("strChangePluginInstPath"), rs.GetString("strPluginInstPathChanged"),
                rs.GetString("strChangePluginInstPathFailed"), rs.GetString("strFileDoesNotExists"), rs.GetString("strFolderDoesNotExists"));
            oInstallHelper.GetPluginInstPath();
            using (PluginSettings oSettings = new PluginSettings())
                oSettings.ShowDialog();
        }

        #endregion

        #region Culture, about values, log

        /// <summary>
        /// The values the about page shows, worked out again after a change of culture.
        /// </summary>
        public void SetPublicVars(bool bLog)
        {
            Assembly asm = typeof(QIPlugin).Assembly;
            PluginVersion = asm.GetName().Version.ToString();
            PluginDate = QIDateTime.GetBuildDateTime(asm);
            PluginDLLName = asm.Location;
            // Takes the text before the first dot of Outlook's version, so "16.0.x.y" gives 16;
            // int.Parse throws if that part is not a number.
            OutlookMajorVersion = int.Parse(oOutlook.Version.Split('.')[0]);
            OutlookHandle = Process.GetCurrentProcess().Handle;
            NameSpace oNS = oOutlook.GetNamespace("MAPI");
            DefaultStoreName = oNS.DefaultStore.DisplayName;
            DefaultStorePath = oNS.DefaultStore.FilePath;
            CurrentProfile = oNS.CurrentProfileName;
            Recipient oUser = oNS.CurrentUser;
            // CurrentUser may be null, in which case both the user name and the address are left
            // empty.
            CurrentUserName = oUser == null ? "" : oUser.Name;
            CurrentUserAddress = oUser == null ? "" : GetRecipientEmailAddress(oUser);
            // Mono's settings provider keeps user.config elsewhere than its ConfigurationManager says.
            Type tMonoProvider = typeof(LocalFileSettingsProvider).Assembly.GetType("System.Configuration.CustomizableFileSettingsProvider");
            // When that Mono type exists, its non-public static property is read by reflection.
            // When it is absent, the path of the PerUserRoamingAndLocal configuration is used
            // instead.
            ConfigLocation = tMonoProvider != null ? (string)tMonoProvider.GetProperty("UserLocalFullPath", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)
                : ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            TempDir = Path.GetTempPath();
            windowsIdentityName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            // Empty when EConnect.dll is not found in the configured folder.
            CurrentEConnectPath = GetEconnectPath();
            if (bLog)
                AddStringToLog("SetPublicVars - culture: " + pluginCulture.Name, false);
        }

        public void SetPluginCulture(bool bLog)
        {
            // This changes only the calling thread's UI culture. rs.GetString with no culture
            // argument looks strings up by CurrentUICulture, so it follows this thread; the typed
            // Resources class is set on its own.
            Thread.CurrentThread.CurrentUICulture = pluginCulture;
            Resources.Culture = pluginCulture;
            if (bLog)
                AddStringToLog("SetPluginCulture: " + pluginCulture.Name, false);
        }

        /// <summary>
        /// A detail line (bDetail) is logged only in debug mode (Ladeni).
        /// </summary>
        public void AddStringToLog(string sText, bool bDetail = false)
        {
            // An entry with bDetail false is always logged.
            if (!bDetail || Ladeni)
                memoLog += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + sText + Environment.NewLine;
        }

        public string GetEconnectPath()
        {
            // A null folder is treated as "", which makes the path a bare "EConnect.dll" resolved
            // against the current directory.
            string sPath = Path.Combine(QIEConnectLibrariesPath ?? "", "EConnect.dll");
            return File.Exists(sPath) ? sPath : "";
        }

        public string GetEconnectProxyPath()
        {
            return typeof(EConnectProxy.TEConnect).Assembly.Location;
        }

        public string GetTempFileName(string sExt)
        {
            // Format "N" gives 32 hex digits with no dashes, and sExt is passed without its dot:
            // "pdf" gives TempDir plus 32 hex digits plus ".pdf". The file itself is not created.
            return Path.Combine(TempDir, Guid.NewGuid().ToString("N") + "." + sExt);
        }

        #endregion

        #region QI connection

        public bool ConnectQI()
        {
            // For callers that want errors shown and don't need to know the earlier state.
            bool bWasConnected;
            return ConnectQI(false, out bWasConnected);
        }

        /// <summary>
        /// Connects with the saved settings unless already connected; every call is paired with
        /// DisconnectQI, and the connection closes when the last user lets it go.
        /// </summary>
        public bool ConnectQI(bool bSilent, out bool bWasConnected)
        {
            // Tells the caller whether the link was already open before this call.
            bWasConnected = QIConnected;
            if (!QIConnected)
            {
                string sError = Connect(QIServerName, QIServerPort, QIUserName, QIUserPassword, QICurrWinLogin);
                if (sError != null)
                {
                    AddStringToLog("ConnectQI: " + sError, false);
                    if (!bSilent)
                        MessageBox.Show(sError, PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // On failure the count is not raised, so a DisconnectQI that follows finds the
                    // count at 0 and no connection, and does nothing.
                    return false;
                }
            }
            // Example: two nested ConnectQI calls bring the count to 2. The first DisconnectQI
            // lowers it to 1 and the link stays open; the second lowers it to 0 and closes it.
            iConnectCount++;
            return true;
        }

        /// <summary>
        /// Returns null when connected, else the reason.
        /// </summary>
        private string Connect(string sServer, string sPort, string sUser, string sPassword, bool bWinLogin)
        {
            // A server is always required, and a user name is required unless Windows login is
            // used.
            if (string.IsNullOrEmpty(sServer) || (!bWinLogin && string.IsNullOrEmpty(sUser)))
                return rs.GetString("strSettingsEmpty");
            int rc;
            // The proxy path creates a new TEConnect object on each connect. The native path
            // passes the login flag as 1 or 0 and an empty last argument.
            if (bComDll)
            {
                EConnCls = new EConnectProxy.TEConnect();
                rc = EConnCls.Connect(sServer, sPort, sUser, sPassword, bWinLogin);
            }
            else
                rc = EConnectCls.ConnectEx(sServer, sPort, sUser, sPassword, bWinLogin ? 1 : 0, "");
            // Any non-negative code counts as success. QIConnected is set here for both paths, and
            // also during a test run with the dialog's values.
            QIConnected = rc >= 0;
            return QIConnected ? null : string.Format(rs.GetString("strQIError"), GetLastErrText());
        }

        public void DisconnectQI(bool bSilent = false, bool bForce = false, bool bQuit = false)
        {
            // The count never drops below 0, so extra calls are harmless.
            if (iConnectCount > 0)
                iConnectCount--;
            // Closing also sets the count to 0, which drops the claims of any other users still
            // counted.
            if (QIConnected && (iConnectCount == 0 || bForce || bQuit))
            {
                if (bComDll)
                    EConnCls.Disconnect();
                else
                    EConnectCls.Disconnect();
                QIConnected = false;
                iConnectCount = 0;
            }
        }

        /// <summary>
        /// Connects with the dialog's values, not the saved ones, and tells how it went.
        /// </summary>
        public bool TestConnectionQI(string sServer, string sPort, string sUser, string sPassword, bool bWinLogin, string sEConnectPath, string sCalendarFolderID)
        {
            // Any open link is forced closed first, so Connect really tests the given values.
            // After a successful test the link is closed again, which leaves the plug-in
            // disconnected with a count of 0.
            if (QIConnected)
                DisconnectQI(false, true, false);
            string sError = Connect(sServer, sPort, sUser, sPassword, bWinLogin);
            if (sError == null)
            {
                DisconnectQI(false, true, false);
                MessageBox.Show(rs.GetString("strTestSuccess"), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
                MessageBox.Show(string.Format(rs.GetString("strTestFail"), sError), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return sError == null;
        }

        private string GetLastErrText()
        {
            if (bComDll)
                return EConnCls.GetLastErrText();
            // The native call writes into a buffer of 1000 characters. Its return value is clamped
            // to the range 0 to sb.Length, so a result of -1 gives "" instead of an exception in
            // ToString.
            StringBuilder sb = new StringBuilder(1000);
            int n = EConnectCls.GetLastErrText(sb, sb.Capacity);
            return sb.ToString(0, Math.Max(0, Math.Min(n, sb.Length)));
        }

        /// <summary>
        /// Passes the result of a native EConnect call through; a negative one is reported.
        /// </summary>
        public T CheckQIError<T>(T value, ref int rc, ThisAddIn.TypHlas hlas = ThisAddIn.TypHlas.Dlg)
        {
            // An IntPtr is treated as a handle: zero becomes -1 (failure) and anything else
            // becomes 1. Other values are converted to int, so true gives 1 and false gives 0,
            // which does not count as an error. rc goes back through ref while the value itself is
            // returned unchanged.
            rc = value is IntPtr ? (((IntPtr)(object)value) == IntPtr.Zero ? -1 : 1) : Convert.ToInt32(value);
            if (rc < 0)
                ReportQIError(string.Format(rs.GetString("strQIError"), GetLastErrText()), hlas);
            return value;
        }

        private void ReportQIError(string sText, ThisAddIn.TypHlas hlas)
        {
            AddStringToLog(sText, false);
            // Only Dlg shows a message box; any other TypHlas value only writes to the log.
            if (hlas == ThisAddIn.TypHlas.Dlg)
                MessageBox.Show(sText, PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// True when the dataset with its filter holds no more rows than a list can show.
        /// </summary>
        public bool TestRecCount(EConnectProxy.TEDataSet DS, string sDSID, string sFilter, IntPtr HDS)
        {
            int iCount;
            // Works either with the proxy dataset or with the native handle when DS is null; both
            // are opened, counted and closed again.
            if (DS != null)
            {
                DS.Open();
                iCount = DS.RecordCount();
                DS.Close();
            }
            else
            {
                EConnectCls.DSOpen(HDS);
                iCount = EConnectCls.DSRecordCount(HDS);
                EConnectCls.DSClose(HDS);
            }
            // Example: 500 rows gives true and 501 gives false.
            return iCount <= 500;
        }

        internal int CallMacro(bool bClient, string sMacroID, string sParam, out string sResult, ThisAddIn.TypHlas hlas)
        {
            int rc;
            // The proxy returns sResult directly. The native path fills a buffer of 100000
            // characters and passes the parameter length explicitly.
            if (bComDll)
                rc = bClient ? EConnCls.CallMacroClient(sMacroID, sParam, out sResult) : EConnCls.CallMacroAS(sMacroID, sParam, out sResult);
            else
            {
                StringBuilder sb = new StringBuilder(100000);
                rc = bClient ? EConnectCls.CallMacroClient(sMacroID, sParam, sParam.Length, sb, sb.Capacity) : EConnectCls.CallMacroAS(sMacroID, sParam, sParam.Length, sb, sb.Capacity);
                // On native failure sResult holds the last error text, so the reported message
                // shows the macro ID together with that text.
                sResult = rc >= 0 ? sb.ToString() : GetLastErrText();
            }
            if (rc < 0)
                ReportQIError(string.Format(rs.GetString("strMacroError"), sMacroID, sResult), hlas);
            return rc;
        }

        #endregion

        #region Outlook

        /// <summary>
        /// Releases a COM reference; anything else (or null) is left alone.
        /// </summary>
        public void Release(object o, int iCount = 0, bool bFinal = false)
        {
            // Null and non-COM objects are skipped. bFinal drops every reference held by the
            // runtime wrapper; otherwise the count goes down by one.
            if (o != null && Marshal.IsComObject(o))
            {
                if (bFinal)
                    Marshal.FinalReleaseComObject(o);
                else
                    Marshal.ReleaseComObject(o);
            }
        }

        public Selection GetExplorerSelection()
        {
            return oActiveExplorer == null ? null : oActiveExplorer.Selection;
        }

        /// <summary>
        /// A new selection or folder changes what the buttons may do, so the ribbon asks again.
        /// </summary>
        public void oActiveExplorer_SelectionChange()
        {
            // The ribbon object may not be loaded yet. Invalidate makes Outlook ask all of the
            // ribbon's callbacks again.
            if (oXMLRibbon != null && oXMLRibbon.ribbon != null)
                oXMLRibbon.ribbon.Invalidate();
        }

        public string GetAddressEntryEmailAddress(AddressEntry oEntry)
        {
            // Exchange ("EX") entries hold a legacy Exchange address instead of SMTP, so the SMTP
            // address is taken from the Exchange user or distribution list. Other entry types, or
            // an EX entry that is neither, return Address.
            if (oEntry.Type == "EX")
            {
                ExchangeUser oUser = oEntry.GetExchangeUser();
                if (oUser != null)
                    return oUser.PrimarySmtpAddress;
                ExchangeDistributionList oList = oEntry.GetExchangeDistributionList();
                if (oList != null)
                    return oList.PrimarySmtpAddress;
            }
            return oEntry.Address;
        }

        public string GetRecipientEmailAddress(Recipient oRecipient)
        {
            // A recipient with no AddressEntry falls back to its own Address.
            return oRecipient.AddressEntry == null ? oRecipient.Address : GetAddressEntryEmailAddress(oRecipient.AddressEntry);
        }

        #endregion
    }
}
