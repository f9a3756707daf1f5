/*
 * Checks that OutlookInstHelper, given a new install folder, rewrites the path inside an existing
 * per-user registry entry and keeps that entry's other values. The test makes a unique name and a
 * temp folder holding empty .vsto and .dll files plus a minimal manifest carrying a version. It
 * seeds two HKCU keys that point to an older folder, calls GetPluginInstPath and then
 * SetPluginInstPath with two dialog answers queued. The finally block removes both keys, any entry
 * under the third key whose Url contains the name, and the temp folder.
 */
using System;
using System.IO;
using System.Windows.Forms;
using InstallHelper;
using Microsoft.Win32;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class InstallHelperTests
    {
        [Fact]
        public void PathChangeEditsTheExistingSolutionsEntryInPlace()
        {
            // A fresh GUID keeps these registry keys and this folder apart from any real install
            // and from earlier runs.
            string name = "qitest" + Guid.NewGuid().ToString("N"), dir = Path.Combine(Path.GetTempPath(), name);
            string addIns = OutlookInstHelper.sRegKey1 + "\\" + name, solutions = OutlookInstHelper.sRegKey2 + "\\" + name;
            Directory.CreateDirectory(dir + "/new");
            File.WriteAllText(dir + "/new/" + name + ".vsto", "");
            File.WriteAllText(dir + "/new/" + name + ".dll", "");
            // The manifest holds only the assembly version; the expected ApplicationID below
            // repeats that same version.
            File.WriteAllText(dir + "/new/" + name + ".dll.manifest", "<asmv1:assembly xmlns:asmv1=\"urn:schemas-microsoft-com:asm.v1\"><asmv1:assemblyIdentity version=\"1.0.0.0\" /></asmv1:assembly>");
            try
            {
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(addIns))
                    k.SetValue("Manifest", "file:///" + dir + "/old/" + name + ".vsto|vstolocal");
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(solutions))
                {
                    k.SetValue("ApplicationID", "file:///" + dir + "/old/" + name + ".vsto#" + name + ", Version=1.0.0.0");
                    // SubscriptionID is unrelated to the path, so finding it unchanged shows the
                    // entry was edited in place rather than recreated.
                    k.SetValue("SubscriptionID", "kept");
                }
                OutlookInstHelper helper = new OutlookInstHelper("T", name);
                helper.GetPluginInstPath();
                // Dialogs answers the forms the helper shows in the order they appear: Yes for the
                // first, OK for the second.
                using (new Dialogs(Dialogs.Answer(DialogResult.Yes), Dialogs.Answer(DialogResult.OK)))
                    Assert.True(helper.SetPluginInstPath(dir + "/new"));
                using (RegistryKey k = Registry.CurrentUser.OpenSubKey(solutions))
                {
                    Assert.Equal("kept", k.GetValue("SubscriptionID"));
                    Assert.Equal("file:///" + dir + "/new/" + name + ".vsto#" + name + ", Version=1.0.0.0", k.GetValue("ApplicationID"));
                }
            }
            finally
            {
                // The false argument lets cleanup carry on when a key was never made, such as when
                // the test failed before creating it.
                Registry.CurrentUser.DeleteSubKey(addIns, false);
                Registry.CurrentUser.DeleteSubKey(solutions, false);
                // The null-conditional with an empty array covers a missing third key, and the
                // empty default passed to GetValue keeps Contains from seeing null on entries
                // without a Url.
                using (RegistryKey inclusion = Registry.CurrentUser.OpenSubKey(OutlookInstHelper.sRegKey3, true))
                    foreach (string sub in inclusion?.GetSubKeyNames() ?? new string[0])
                        if (((string)inclusion.OpenSubKey(sub).GetValue("Url", "")).Contains(name))
                            inclusion.DeleteSubKey(sub);
                // Recursive delete removes the new subfolder and the files written into it.
                Directory.Delete(dir, true);
            }
        }
    }
}
