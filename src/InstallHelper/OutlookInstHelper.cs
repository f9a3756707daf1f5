/*
 * Reads, relocates and removes the per-user registry entries that register a VSTO add-in for
 * Outlook, all under HKEY_CURRENT_USER: its Addins key, its VSTA Solutions entry, its VSTO
 * security Inclusion entry, its VSTO SolutionMetadata entry and its Uninstall entry.
 * GetRegistryKey finds each entry by matching the deployment manifest file name (for the Addins
 * key, the key name), and it can also create or delete the entry; KeyFound wraps it as a yes/no
 * test. GetPluginInstPath fills the public fields and should run first, since it sets
 * PluginInstPath, which GetRegistryKey reads on every call, and PluginInstFileName, which it
 * matches entries against. SetPluginInstPath checks a new folder, reads its application manifest
 * and rewrites the entries to point there, and UninstallPlugin deletes them one by one. Results
 * and errors reach the user through message boxes.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Microsoft.Win32;

namespace InstallHelper
{
    /// <summary>
    /// An instance carries one add-in's state between calls: the public fields hold what the last
    /// GetPluginInstPath found, and SetPluginInstPath compares against them and edits some of them.
    /// </summary>
    public class OutlookInstHelper
    {
        #region Constants
        /// <summary>
        /// Parent keys under HKEY_CURRENT_USER, in order the Addins, Solutions, Inclusion,
        /// SolutionMetadata and Uninstall parents that GetRegistryKey opens and searches beneath.
        /// </summary>
        public const string sRegKey1 = "Software\\Microsoft\\Office\\Outlook\\Addins";
        public const string sRegKey2 = "Software\\Microsoft\\VSTA\\Solutions";
        public const string sRegKey3 = "Software\\Microsoft\\VSTO\\Security\\Inclusion";
        public const string sRegKey4 = "Software\\Microsoft\\VSTO\\SolutionMetadata";
        public const string sRegKey5 = "Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall";

        #endregion Constants
        #region Public Strings

        /// <summary>
        /// Each Key* field holds the full name of the matched key as RegistryKey.ToString gives it,
        /// starting with HKEY_CURRENT_USER, and stays "" when GetPluginInstPath found no match.
        /// </summary>
        public string KeyAddins = "";
        public string FriendlyName = "";
        public string Description = "";
        public string Manifest = "";
        public string KeyInclusion = "";
        public string Url = "";
        public string KeySolutionMetadata = "";
        /// <summary>
        /// Besides GetPluginInstPath, every SolutionMetadata lookup in GetRegistryKey overwrites
        /// this field while it scans, including the lookups made by SetPluginInstPath and
        /// UninstallPlugin.
        /// </summary>
        public string addInName = "";
        public string KeySolutions = "";
        public string ProductName = "";
        public string SubscriptionID = "";
        public string ApplicationID = "";
        public string KeyUninstall = "";
        public string DisplayName = "";
        public string DisplayVersion = "";
        public string Publisher = "";
        public string UrlUpdateInfo = "";
        public string UninstallString = "";

        #endregion Public Strings
        #region Public Bool

        /// <summary>
        /// True only after GetPluginInstPath found the Addins key; SetPluginInstPath reads it to
        /// decide whether FriendlyName and Description get written.
        /// </summary>
        public bool PluginInstalled = false;
        public bool ExistsKeyAddins = false;
        public bool ExistsKeySolutions = false;
        public bool ExistsKeyInclusion = false;
        public bool ExistsKeySolutionMetadata = false;
        public bool ExistsKeyUninstall = false;
        /// <summary>
        /// Read as a DWORD from the Addins key, 0 when the value is absent.
        /// </summary>
        public int LoadBehavior = 0;

        #endregion Public Bool
        #region Private Strings

        /// <summary>
        /// Title of every message box and the texts shown to the user; the format placeholders are
        /// described at the constructors.
        /// </summary>
        private string PluginTitle;
        private string PluginKeyName;
        private string strChangePluginInstPath;
        private string strPluginInstPathChanged;
        private string strChangePluginInstPathFailed;
        private string strFileDoesNotExists;
        private string strFolderDoesNotExists;
        private string strPluginUninstalled;

        #endregion Private Strings

        #region Private Variables

        /// <summary>
        /// Attributes of the manifest's asmv1:assemblyIdentity element, cleared at the start of
        /// each SetPluginInstPath and used there to build a new ApplicationID and SubscriptionID.
        /// </summary>
        private string AsIdversion = "";
        private string AsIdpublicKeyToken = "";
        private string AsIdlanguage = "";
        private string AsIdprocessorArchitecture = "";
        private string AsIdtype = "";

        /// <summary>
        /// AddInLoadBehavior and AddInKeyName are not among the fields SetPluginInstPath clears, so
        /// they keep the values of the previous manifest until an appAddIn element overwrites them.
        /// </summary>
        private string AddInFriendlyName = "";
        private string AddInDescription = "";
        private string AddInKeyName = "";
        private int AddInLoadBehavior = 0;
        /// <summary>
        /// First Modulus and Exponent texts found in the manifest, written into the Inclusion entry
        /// as an RSAKeyValue.
        /// </summary>
        private string KeyModulus = "";
        private string KeyExponent = "";

        #endregion Private Variables

        #region Public Variables

        /// <summary>
        /// Stored with a trailing backslash, which both GetPluginInstPath and SetPluginInstPath
        /// add, or "" when the add-in is not registered. The file names below are appended to it
        /// directly.
        /// </summary>
        public string PluginInstPath;
        /// <summary>
        /// Deployment manifest name, for example "Foo.vsto", taken from the Addins Manifest value
        /// or defaulted from PluginKeyName; four of the five lookups match registry entries against
        /// it.
        /// </summary>
        public string PluginInstFileName;
        /// <summary>
        /// Derived from PluginInstFileName by GetPluginInstPath: "Foo.vsto" gives "Foo.dll" and
        /// "Foo.dll.manifest".
        /// </summary>
        public string DllFileName;
        public string ManifestFileName;

        #endregion Public Variables
        #region Constructor

        /// <summary>
        /// Uses the built-in message texts; PluginKeyName is the Addins subkey name until a
        /// manifest read by SetPluginInstPath replaces it.
        /// </summary>
        public OutlookInstHelper(string aPluginTitle, string aPluginKeyName)
        {
            PluginTitle = aPluginTitle;
            PluginKeyName = aPluginKeyName;
            // Built-in Czech texts. strChangePluginInstPath takes the new folder as {0},
            // strFileDoesNotExists the folder as {0} and the missing file as {1}, and
            // strFolderDoesNotExists the folder as {0}; caller texts for the other constructor
            // must use the same placeholders.
            strChangePluginInstPath = "Změnili jste adresář, odkud se bude aktualizovat plugin na \"{0}\". Upozorňujeme, že nastavení nesprávného adresáře způsobí nefunkčnost pluginu! Opravdu chcete změnu provést?";
            strPluginInstPathChanged = "Změna instalačního adresáře pluginu byla úspěšné provedena.";
            strChangePluginInstPathFailed = "Při zápisu instalačního adresáře pluginu došlo k chybě!";
            strFileDoesNotExists = "V zadaném adresáři \"{0}\" neexistuje soubor \"{1}\"!";
            strFolderDoesNotExists = "Adresář \"{0}\" neexistuje!";
            strPluginUninstalled = "Odinstalace pluginu byla úspěšné provedena.";
        }

        /// <summary>
        /// Takes caller texts for every message; when aStrPluginUninstalled is left at "",
        /// UninstallPlugin shows an empty message box.
        /// </summary>
        public OutlookInstHelper(string aPluginTitle, string aPluginKeyName, string aStrChangePluginInstPath, string aStrPluginInstPathChanged, string aStrChangePluginInstPathFailed, string aStrFileDoesNotExists, string aStrFolderDoesNotExists, string aStrPluginUninstalled = "")
        {
            PluginTitle = aPluginTitle;
            PluginKeyName = aPluginKeyName;
            strChangePluginInstPath = aStrChangePluginInstPath;
            strPluginInstPathChanged = aStrPluginInstPathChanged;
            strChangePluginInstPathFailed = aStrChangePluginInstPathFailed;
            strFileDoesNotExists = aStrFileDoesNotExists;
            strFolderDoesNotExists = aStrFolderDoesNotExists;
            strPluginUninstalled = aStrPluginUninstalled;
        }

        #endregion Constructor
        #region Registry functions

        /// <summary>
        /// Returns an open key for the entry of oRegType, or null when nothing matches; the caller
        /// must close it, while the parent key is always closed here. Get only looks up, Set also
        /// creates an Addins, Inclusion or Solutions entry that is missing, and Delete removes the
        /// matched entry yet still returns its non-null handle, which KeyFound reads as success.
        /// For every type but Addins the parent key is created when missing, even on Get.
        /// </summary>
        private RegistryKey GetRegistryKey(RegType oRegType, AccessType oAccessType)
        {
            RegistryKey oKey = null;
            RegistryKey parentKey = null;
            Guid RegName;
            // Get and Delete open the entry read-only where RegSet decides it; Delete works
            // through the writable parent, not through the entry itself.
            bool RegSet = (oAccessType == AccessType.Set);
            bool found = false;
            string BackSl = this.PluginInstPath.Replace("\\", "/");
            string zstrValueNameOK = "";

            switch (oRegType)
            {
                case RegType.AddIns:
                    // The Addins parent is not created here; on Set, CreateSubKey with the full
                    // path creates any missing levels itself.
                    parentKey = Registry.CurrentUser.OpenSubKey(sRegKey1, true);
                    oKey = Registry.CurrentUser.OpenSubKey(sRegKey1 + "\\" + PluginKeyName, RegSet);
                    if ((oAccessType == AccessType.Set) && (oKey == null))
                    {
                        oKey = Registry.CurrentUser.CreateSubKey(sRegKey1 + "\\" + PluginKeyName);
                    }
                    break;
                case RegType.Inclusion:
                    parentKey = Registry.CurrentUser.OpenSubKey(sRegKey3, true);
                    if (parentKey == null)
                    {
                        parentKey = Registry.CurrentUser.CreateSubKey(sRegKey3);
                    }
                    // The loop leaves oKey on the last subkey examined, so the !found branch below must
                    // clear it when nothing matched.
                    foreach (string subkeyName in parentKey.GetSubKeyNames())
                    {
                        oKey = parentKey.OpenSubKey(subkeyName, true);
                        string urlValue = (string)oKey.GetValue("Url");
                        if (!string.IsNullOrEmpty(PluginInstFileName) && (urlValue != null) && (urlValue.ToLower().Contains(PluginInstFileName.ToLower())))
                        {
                            found = true;
                            break;
                        }
                        oKey.Close();
                    }
                    if (!found)
                    {
                        oKey = null;
                        if (oAccessType == AccessType.Set)
                        {
                            // A new entry is named by a fresh GUID, so Set returns a key here even
                            // when nothing matched.
                            RegName = Guid.NewGuid();
                            oKey = parentKey.CreateSubKey(RegName.ToString());
                        }
                    }
                    break;
                case RegType.SolutionMetadata:
                    parentKey = Registry.CurrentUser.OpenSubKey(sRegKey4, true);
                    if (parentKey == null)
                    {
                        parentKey = Registry.CurrentUser.CreateSubKey(sRegKey4);
                    }
                    // Each value under SolutionMetadata is named after a manifest path and holds
                    // the name of a subkey; a value whose name ends with the file name points at a
                    // candidate, which counts only if its addInName equals PluginKeyName, ignoring
                    // case. This type is never created on Set.
                    foreach (string ValueName in parentKey.GetValueNames())
                    {
                        if (!string.IsNullOrEmpty(PluginInstFileName) && (ValueName.ToLower().EndsWith(PluginInstFileName.ToLower())))
                        {
                            string subkeyName = (string)parentKey.GetValue(ValueName, "");
                            oKey = parentKey.OpenSubKey(subkeyName, RegSet);
                            this.addInName = (string)oKey.GetValue("addInName", "");
                            if ((this.addInName != null) && (this.PluginKeyName != null) && (this.addInName.ToLower() == this.PluginKeyName.ToLower()))
                            {
                                // Remembered so that Delete also removes the value pointing at the
                                // deleted subkey, leaving no dangling pointer.
                                zstrValueNameOK = ValueName;
                                found = true;
                                break;
                            }
                            oKey.Close();
                        }
                    }
                    if (!found)
                    {
                        oKey = null;
                    }
                    break;
                case RegType.Solutions:
                    parentKey = Registry.CurrentUser.OpenSubKey(sRegKey2, true);
                    if (parentKey == null)
                    {
                        parentKey = Registry.CurrentUser.CreateSubKey(sRegKey2);
                    }
                    string applicationIdValue = "";
                    foreach (string subkeyName in parentKey.GetSubKeyNames())
                    {
                        oKey = parentKey.OpenSubKey(subkeyName, RegSet);
                        applicationIdValue = (string)oKey.GetValue("ApplicationID");
                        if (!string.IsNullOrEmpty(applicationIdValue) && !string.IsNullOrEmpty(PluginInstFileName) && (applicationIdValue.ToLower().Contains(PluginInstFileName.ToLower() + "#")))
                        {
                            found = true;
                            break;
                        }
                        oKey.Close();
                    }
                    if (!found)
                    {
                        oKey = null;
                        if (oAccessType == AccessType.Set)
                        {
                            RegName = Guid.NewGuid();
                            oKey = parentKey.CreateSubKey(RegName.ToString());
                        }
                    }
                    break;
                case RegType.Uninstall:
                    parentKey = Registry.CurrentUser.OpenSubKey(sRegKey5, true);
                    if (parentKey == null)
                    {
                        parentKey = Registry.CurrentUser.CreateSubKey(sRegKey5);
                    }
                    foreach (string subkeyName in parentKey.GetSubKeyNames())
                    {
                        oKey = parentKey.OpenSubKey(subkeyName, RegSet);
                        string uninstallStringValue = (string)oKey.GetValue("UninstallString");
                        string displayNameValue = (string)oKey.GetValue("DisplayName");
                        // A DisplayName that is missing (null) passes the first test; only an
                        // explicit "" excludes the entry. UninstallString must mention both the
                        // file name and VSTOInstaller.exe. This type is never created on Set.
                        if ((displayNameValue != "") && ((!string.IsNullOrEmpty(PluginInstFileName) && (!string.IsNullOrEmpty(uninstallStringValue) && (uninstallStringValue.ToLower().Contains(PluginInstFileName.ToLower())) &&
                            uninstallStringValue.ToLower().Contains("VSTOInstaller.exe".ToLower())))))
                        {
                            found = true;
                            break;
                        }
                        oKey.Close();
                    }
                    if (!found)
                    {
                        oKey = null;
                    }
                    break;

            }
            // ToString gives the full name, e.g.
            // "HKEY_CURRENT_USER\Software\Microsoft\Office\Outlook\Addins\MyAddIn"; the text after
            // the last backslash is the child deleted under parentKey. DeleteSubKey throws when
            // the entry has subkeys of its own.
            if ((parentKey != null) && (oKey != null) && (oAccessType == AccessType.Delete))
            {
                int i = oKey.ToString().LastIndexOf("\\");
                if (i > -1)
                {
                    string uninkey = oKey.ToString().Substring(i + 1);
                    parentKey.DeleteSubKey(uninkey);
                    if ((oRegType == RegType.SolutionMetadata) && (zstrValueNameOK != ""))
                    {
                        parentKey.DeleteValue(zstrValueNameOK);
                    }
                }
            }
            // Only the parent is closed; oKey is handed to the caller open.
            if (parentKey != null)
            {
                parentKey.Close();
            }
            return oKey;
        }

        /// <summary>
        /// Whether GetRegistryKey finds the key; the key it returns is closed again.
        /// </summary>
        private bool KeyFound(RegType oRegType, AccessType oAccessType)
        {
            RegistryKey oKey = GetRegistryKey(oRegType, oAccessType);
            if (oKey != null)
            {
                oKey.Close();
            }
            return (oKey != null);
        }

        #endregion Registry functions
        #region Get/Set/Delete/Install/Uninstall Plugin

        /// <summary>
        /// Clears every output field, then looks up the five entries in order and copies their
        /// values. The Addins lookup comes first because it sets PluginInstFileName, which the
        /// other four match against. PluginInstFileName, DllFileName and ManifestFileName are not
        /// cleared, so earlier values survive. Any exception is shown in a message box, and fields
        /// not yet reached keep their cleared values.
        /// </summary>
        public void GetPluginInstPath()
        {
            try
            {
                this.PluginInstalled = false;
                this.PluginInstPath = "";
                this.ExistsKeyAddins = false;
                this.ExistsKeySolutions = false;
                this.ExistsKeyInclusion = false;
                this.ExistsKeySolutionMetadata = false;
                this.ExistsKeyUninstall = false;
                this.KeyAddins = "";
                this.FriendlyName = "";
                this.Description = "";
                this.Manifest = "";
                this.LoadBehavior = 0;
                this.KeyInclusion = "";
                this.Url = "";
                this.KeySolutionMetadata = "";
                this.addInName = "";
                this.KeySolutions = "";
                this.ProductName = "";
                this.SubscriptionID = "";
                this.ApplicationID = "";
                this.KeyUninstall = "";
                this.DisplayName = "";
                this.DisplayVersion = "";
                this.Publisher = "";
                this.UrlUpdateInfo = "";
                this.UninstallString = "";

                RegistryKey regKey = GetRegistryKey(RegType.AddIns, AccessType.Get);
                ExistsKeyAddins = (regKey != null);
                if (ExistsKeyAddins)
                {
                    KeyAddins = regKey.ToString();
                    this.Manifest = (string)regKey.GetValue("Manifest", "");
                    // The cast expects a DWORD value.
                    this.LoadBehavior = (int)regKey.GetValue("LoadBehavior", 0);
                    this.FriendlyName = (string)regKey.GetValue("FriendlyName", "");
                    this.Description = (string)regKey.GetValue("Description", "");
                    regKey.Close();
                    // Splits the Manifest URL into folder and file name, as traced in the steps
                    // below.
                    string path = this.Manifest;
                    if (path.ToLower().StartsWith("file:///"))
                    {
                        path = path.Substring(8);
                    }
                    else if (path.ToLower().StartsWith("file://"))
                    {
                        path = path.Substring(5);
                    }
                    int pos = path.ToLower().LastIndexOf("/");
                    // A slash at the very end leaves no file name, and PluginInstFileName then
                    // keeps its earlier value.
                    if ((pos > -1) && (pos < path.Length - 1))
                    {
                        PluginInstFileName = path.Substring(pos + 1);
                        // Anything after "|" is dropped: "Foo.vsto|vstolocal" becomes "Foo.vsto".
                        int pos2 = PluginInstFileName.IndexOf("|");
                        if (pos2 > -1)
                        {
                            PluginInstFileName = PluginInstFileName.Substring(0, pos2);
                        }
                        path = path.Substring(0, pos + 1);
                    }
                    // Ensures the trailing separator that PluginInstPath keeps; "C:/Plugins/" then
                    // becomes "C:\Plugins\".
                    if (!path.EndsWith("/"))
                    {
                        path += "/";
                    }
                    path = path.Replace("/", "\\");
                    PluginInstPath = path;
                    PluginInstalled = true;
                }
                else
                {
                    // Without an Addins key the name defaults to PluginKeyName + ".vsto", but only
                    // when no earlier call set one.
                    if (string.IsNullOrEmpty(PluginInstFileName))
                    {
                        PluginInstFileName = PluginKeyName + ".vsto";
                    }
                }

                // "Foo.vsto" has its last dot at 3, giving "Foo.dll" and "Foo.dll.manifest", the
                // files SetPluginInstPath requires in a new folder.
                int i = PluginInstFileName.LastIndexOf(".");
                DllFileName = PluginInstFileName.Substring(0, i) + ".dll";
                ManifestFileName = DllFileName + ".manifest";

                regKey = GetRegistryKey(RegType.Inclusion, AccessType.Get);
                ExistsKeyInclusion = (regKey != null);
                if (ExistsKeyInclusion)
                {
                    KeyInclusion = regKey.ToString();
                    this.Url = (string)regKey.GetValue("Url");
                    regKey.Close();
                }

                regKey = GetRegistryKey(RegType.SolutionMetadata, AccessType.Get);
                ExistsKeySolutionMetadata = (regKey != null);
                if (ExistsKeySolutionMetadata)
                {
                    KeySolutionMetadata = regKey.ToString();
                    this.addInName = (string)regKey.GetValue("addInName", "");
                    regKey.Close();
                }

                regKey = GetRegistryKey(RegType.Solutions, AccessType.Get);
                ExistsKeySolutions = (regKey != null);
                if (ExistsKeySolutions)
                {
                    KeySolutions = regKey.ToString();
                    // GetValue without a default returns null for a missing value, so these
                    // fields, like Url and the Uninstall fields, can be null rather than "".
                    this.SubscriptionID = (string)regKey.GetValue("SubscriptionID");
                    this.ApplicationID = (string)regKey.GetValue("ApplicationID");
                    this.ProductName = (string)regKey.GetValue("ProductName");
                    regKey.Close();
                }

                regKey = GetRegistryKey(RegType.Uninstall, AccessType.Get);
                ExistsKeyUninstall = (regKey != null);
                if (ExistsKeyUninstall)
                {
                    KeyUninstall = regKey.ToString();
                    this.DisplayName = (string)regKey.GetValue("DisplayName");
                    this.DisplayVersion = (string)regKey.GetValue("DisplayVersion");
                    this.Publisher = (string)regKey.GetValue("Publisher");
                    this.UrlUpdateInfo = (string)regKey.GetValue("UrlUpdateInfo");
                    this.UninstallString = (string)regKey.GetValue("UninstallString");
                    regKey.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Chyba GetPluginInstPath: " + e.Message + (e.InnerException != null ? "\nInnerException: " + e.InnerException.Message : ""), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Points the add-in at NewPluginInstPath after checking the folder and its three files and
        /// asking the user. It then reads the application manifest and writes the Addins, Solutions
        /// and Inclusion entries, looks up SolutionMetadata, and deletes any Uninstall entry.
        /// Returns true when there was nothing to change or the writes counted as successful.
        /// </summary>
        public bool SetPluginInstPath(string NewPluginInstPath, bool SaveAllways = false)
        {
            RegistryKey regKey = null;
            RegistryKey rkParent = null;
            int i;
            string str;
            string key;
            bool result = false;

            // Cleared so that values from a previous manifest cannot leak into this one.
            AsIdversion = "";
            AsIdpublicKeyToken = "";
            AsIdlanguage = "";
            AsIdprocessorArchitecture = "";
            AsIdtype = "";
            AddInFriendlyName = "";
            AddInDescription = "";
            KeyModulus = "";
            KeyExponent = "";

            try
            {
                // An empty path stays empty, so the empty box of an add-in that is not registered
                // equals the "" that GetPluginInstPath stored.
                if (NewPluginInstPath != "" && !NewPluginInstPath.EndsWith("\\"))
                {
                    NewPluginInstPath += "\\";
                }

                // true means nothing to do: "C:\Plugins" becomes "C:\Plugins\", matches a stored
                // "c:\plugins\" ignoring case, and the method returns true without writing. A null
                // PluginInstPath also returns true. SaveAllways forces the rewrite.
                result = !SaveAllways && ((PluginInstPath == null) || (NewPluginInstPath.ToLower() == PluginInstPath.ToLower()));
                if (!result)
                {
                    // Checks in order the folder, then the .vsto, .dll and .dll.manifest files;
                    // the first one missing is reported and result stays false.
                    if (Directory.Exists(NewPluginInstPath))
                    {
                        if (File.Exists(NewPluginInstPath + PluginInstFileName))
                        {
                            if (File.Exists(NewPluginInstPath + DllFileName))
                            {
                                if (File.Exists(NewPluginInstPath + ManifestFileName))
                                {
                                    // Any answer other than Yes returns false without a further
                                    // message.
                                    if (MessageBox.Show(string.Format(strChangePluginInstPath, NewPluginInstPath), PluginTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        // Forward-slash forms, as used in the file: URLs and
                                        // inside ApplicationID.
                                        string zNewPluginInstPath = NewPluginInstPath.Replace("\\", "/");
                                        string zPluginInstPath = PluginInstPath.Replace("\\", "/");

                                        try
                                        {
                                            using XmlTextReader reader = new XmlTextReader(NewPluginInstPath + ManifestFileName);
                                            // With no resolver, the reader fetches no external
                                            // DTDs or entities referenced by the manifest.
                                            reader.XmlResolver = null;
                                            string name = "";

                                            // name tracks the most recent start element, and text
                                            // nodes are assigned by it. Elements match only by
                                            // these literal prefixed names, so a manifest using
                                            // other prefixes leaves the fields empty.
                                            while (reader.Read())
                                            {
                                                switch (reader.NodeType)
                                                {
                                                    case XmlNodeType.Element:
                                                        name = reader.Name;
                                                        switch (name)
                                                        {
                                                            case "asmv1:assemblyIdentity":
                                                                AsIdversion = reader.GetAttribute("version");
                                                                AsIdpublicKeyToken = reader.GetAttribute("publicKeyToken");
                                                                AsIdlanguage = reader.GetAttribute("language");
                                                                AsIdprocessorArchitecture = reader.GetAttribute("processorArchitecture");
                                                                AsIdtype = reader.GetAttribute("type");
                                                                break;
                                                            case "vstov4:appAddIn":
                                                                // Convert.ToInt32 turns a missing attribute (null)
                                                                // into 0. PluginKeyName is replaced by the
                                                                // manifest's keyName, so the Addins lookup below
                                                                // opens or creates the key under that name.
                                                                AddInLoadBehavior = Convert.ToInt32(reader.GetAttribute("loadBehavior"));
                                                                AddInKeyName = reader.GetAttribute("keyName");
                                                                PluginKeyName = AddInKeyName;
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                        break;
                                                    case XmlNodeType.Text:
                                                        switch (name)
                                                        {
                                                            case "vstov4:friendlyName":
                                                                AddInFriendlyName = reader.Value;
                                                                break;
                                                            case "vstov4:description":
                                                                AddInDescription = reader.Value;
                                                                break;
                                                            // Only the first Modulus and the first Exponent in
                                                            // the manifest are kept.
                                                            case "Modulus":
                                                                if (KeyModulus != "")
                                                                {
                                                                    break;
                                                                }
                                                                KeyModulus = reader.Value;
                                                                break;
                                                            case "Exponent":
                                                                if (KeyExponent != "")
                                                                {
                                                                    break;
                                                                }
                                                                KeyExponent = reader.Value;
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                        break;
                                                }
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // A manifest that cannot be read is reported, and the
                                            // registry is left as it was.
                                            MessageBox.Show("Error reading " + NewPluginInstPath + ManifestFileName + ": " + e.Message + (e.InnerException != null ? "\nInnerException: " + e.InnerException.Message : ""), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                            return false;
                                        }

                                        // i counts successful steps: 1 after AddIns and 3 after
                                        // Solutions. The Uninstall step reuses i for a string index,
                                        // and result then reports success whenever that index is
                                        // positive.
                                        i = 0;
                                        // Opens, or creates, the Addins key named by
                                        // PluginKeyName.
                                        rkParent = regKey = GetRegistryKey(RegType.AddIns, AccessType.Set);
                                        try
                                        {
                                            string znewManifest;
                                            if (zNewPluginInstPath.StartsWith("//"))
                                            {
                                                znewManifest = "file:" + zNewPluginInstPath + PluginInstFileName;
                                            }
                                            else
                                            {
                                                znewManifest = "file:///" + zNewPluginInstPath + PluginInstFileName;
                                            }

                                            regKey.SetValue("Manifest", znewManifest, RegistryValueKind.String);
                                            regKey.SetValue("LoadBehavior", AddInLoadBehavior, RegistryValueKind.DWord);

                                            // An add-in that was already registered keeps its
                                            // FriendlyName and Description.
                                            if (!PluginInstalled)
                                            {
                                                regKey.SetValue("FriendlyName", AddInFriendlyName, RegistryValueKind.String);
                                                regKey.SetValue("Description", AddInDescription, RegistryValueKind.String);
                                            }
                                            i++;
                                            regKey.Close();

                                            // Returns the matching Solutions entry or a new
                                            // GUID-named one.
                                            regKey = GetRegistryKey(RegType.Solutions, AccessType.Set);
                                            int ii = -1;
                                            // An existing Solutions entry holds values, a newly
                                            // created one none. When there are any, the existing
                                            // ApplicationID (read by GetPluginInstPath) is edited in
                                            // place; when there are none, a new ApplicationID is
                                            // built from the manifest identity together with the
                                            // subscription defaults.
                                            if (regKey.ValueCount > 0)
                                            {
                                                ii = ApplicationID.ToLower().IndexOf(zPluginInstPath.ToLower());
                                            }
                                            else
                                            {
                                                string vers = AsIdversion;
                                                string publicKeyToken = AsIdpublicKeyToken;
                                                ApplicationID = znewManifest + "#" + PluginTitle + ", Version=" + vers + ", Culture=" + AsIdlanguage + ", PublicKeyToken=" + publicKeyToken + ", processorArchitecture=" + AsIdprocessorArchitecture + " /" +
                                                                                DllFileName + ", Version=" + vers + ", Culture=" + AsIdlanguage + ", PublicKeyToken=" + publicKeyToken + ", processorArchitecture=" + AsIdprocessorArchitecture + ", type=" + AsIdtype;
                                                // Setting ii to the full length makes the check below skip
                                                // the path replacement, because the new ID already
                                                // holds the new path.
                                                ii = ApplicationID.Length;

                                                // These locals hide the public fields of the same
                                                // names, so the fields keep what GetPluginInstPath
                                                // read.
                                                string SubscriptionID = PluginTitle + ", Culture=" + AsIdlanguage + ", PublicKeyToken=" + publicKeyToken + ", processorArchitecture=" + AsIdprocessorArchitecture;
                                                string ProductName = PluginTitle;
                                                byte[] LastCheckedTime = new byte[8];
                                                int UpdateEnabled = 1;
                                                int UpdateInterval = 0;
                                                string UpdateIntervalUnits = "days";

                                                // Subscription defaults are written only for a new
                                                // entry: updates enabled, interval 0 days, and an
                                                // eight-byte zero LastCheckedTime.
                                                regKey.SetValue("SubscriptionID", SubscriptionID, RegistryValueKind.String);
                                                regKey.SetValue("ProductName", ProductName, RegistryValueKind.String);
                                                regKey.SetValue("LastCheckedTime", LastCheckedTime, RegistryValueKind.Binary);
                                                regKey.SetValue("UpdateEnabled", UpdateEnabled, RegistryValueKind.DWord);
                                                regKey.SetValue("UpdateInterval", UpdateInterval, RegistryValueKind.DWord);
                                                regKey.SetValue("UpdateIntervalUnits", UpdateIntervalUnits, RegistryValueKind.String);
                                            }

                                            if (ii > -1)
                                            {
                                                if (ii < ApplicationID.Length)
                                                {
                                                    ApplicationID = ApplicationID.Remove(ii, zPluginInstPath.Length);
                                                    ApplicationID = ApplicationID.Insert(ii, zNewPluginInstPath);
                                                }
                                                regKey.SetValue("ApplicationID", ApplicationID, RegistryValueKind.String);
                                                regKey.SetValue("Url", znewManifest, RegistryValueKind.String);
                                                i += 2;
                                                regKey.Close();
                                            }

                                            // Returns the Inclusion entry whose Url mentions the
                                            // file name, or a new one. The Url is rewritten to the
                                            // new manifest, and the PublicKey is built from the
                                            // manifest's Modulus and Exponent.
                                            regKey = GetRegistryKey(RegType.Inclusion, AccessType.Set);
                                            string PublicKey = "<RSAKeyValue><Modulus>" + KeyModulus + "</Modulus><Exponent>" + KeyExponent + "</Exponent></RSAKeyValue>";
                                            regKey.SetValue("PublicKey", PublicKey, RegistryValueKind.String);
                                            regKey.SetValue("Url", znewManifest, RegistryValueKind.String);
                                            regKey.Close();

                                            // SolutionMetadata is never created on Set, so this
                                            // only looks the entry up; the result is ignored,
                                            // though the scan still overwrites addInName.
                                            KeyFound(RegType.SolutionMetadata, AccessType.Set);

                                            // A matching Uninstall entry is deleted, not
                                            // rewritten.
                                            regKey = GetRegistryKey(RegType.Uninstall, AccessType.Set);
                                            if (regKey != null)
                                            {
                                                str = regKey.ToString();
                                                // For
                                                // "HKEY_CURRENT_USER\Software\...\Uninstall\{guid}",
                                                // key is the last segment and str the parent's full
                                                // name.
                                                i = str.LastIndexOf("\\");
                                                key = str.Substring(i + 1);
                                                str = str.Substring(0, i);
                                                // The hive name is stripped: i becomes 17, the
                                                // length of "HKEY_CURRENT_USER", leaving
                                                // "Software\Microsoft\Windows\CurrentVersion\Uninstall"
                                                // to open under CurrentUser.
                                                i = str.IndexOf("\\");
                                                str = str.Substring(i + 1);
                                                rkParent = Registry.CurrentUser.OpenSubKey(str, true);
                                                rkParent.DeleteSubKey(key);
                                            }
                                        }
                                        finally
                                        {
                                            // The handles are closed here even when a write
                                            // throws. The exception then reaches the outer catch,
                                            // result stays false, and entries already written stay
                                            // written.
                                            if (regKey != null)
                                            {
                                                regKey.Close();
                                            }

                                            if (rkParent != null)
                                            {
                                                rkParent.Close();
                                            }
                                        }

                                        result = (i > 0);
                                        if (result)
                                        {
                                            // Kept with its trailing backslash, which the next
                                            // comparison in SetPluginInstPath relies on.
                                            PluginInstPath = NewPluginInstPath;
                                            // Only PluginInstPath changes here; PluginInstalled
                                            // and the other fields read by GetPluginInstPath keep
                                            // their old values until it runs again.
                                            MessageBox.Show(strPluginInstPathChanged, PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        }
                                        else
                                        {
                                            MessageBox.Show(strChangePluginInstPathFailed, PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                    }
                                }
                                else
                                {
                                    // Each missing-file message names the folder and the first
                                    // file found missing.
                                    MessageBox.Show(string.Format(strFileDoesNotExists, NewPluginInstPath, ManifestFileName), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            else
                            {
                                MessageBox.Show(string.Format(strFileDoesNotExists, NewPluginInstPath, DllFileName), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(string.Format(strFileDoesNotExists, NewPluginInstPath, PluginInstFileName), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format(strFolderDoesNotExists, NewPluginInstPath), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Chyba SetPluginInstPath: " + e.Message + (e.InnerException != null ? "\nInnerException: " + e.InnerException.Message : ""), PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return result;
        }

        /// <summary>
        /// Removes the five entries in a fixed order: Addins, Inclusion, SolutionMetadata,
        /// Solutions, Uninstall. Every lookup except Addins matches on PluginInstFileName, which
        /// does not depend on the Addins key, so deleting that key first leaves the later matches
        /// intact.
        /// </summary>
        public bool UninstallPlugin()
        {
            bool Uninstalled = false;

            // A step passes when no entry matches (the Get test) or the entry was deleted (the
            // Delete test), and each step searches anew. The first step that does not pass stops
            // the chain and the method returns false. Exceptions from the deletions are not caught
            // here and reach the caller.
            if (!KeyFound(RegType.AddIns, AccessType.Get) || KeyFound(RegType.AddIns, AccessType.Delete))
            {
                if (!KeyFound(RegType.Inclusion, AccessType.Get) || KeyFound(RegType.Inclusion, AccessType.Delete))
                {
                    if (!KeyFound(RegType.SolutionMetadata, AccessType.Get) || KeyFound(RegType.SolutionMetadata, AccessType.Delete))
                    {
                        if (!KeyFound(RegType.Solutions, AccessType.Get) || KeyFound(RegType.Solutions, AccessType.Delete))
                        {
                            if (!KeyFound(RegType.Uninstall, AccessType.Get) || KeyFound(RegType.Uninstall, AccessType.Delete))
                            {
                                // Shown only after all five steps passed; the public fields are
                                // not cleared, so GetPluginInstPath must run again to reflect the
                                // removal.
                                MessageBox.Show(strPluginUninstalled, PluginTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                Uninstalled = true;
                            }
                        }
                    }
                }
            }

            return Uninstalled;
        }

        #endregion Get/Set/Delete Plugin
    }
}
