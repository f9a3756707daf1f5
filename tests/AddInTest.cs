/*
 * Gives each test its own copy of the sample store and QI database in a new temporary folder,
 * reset and saved settings with the sample QI user, and a freshly started add-in in the host.
 * Dispose disconnects QI and deletes the folder. Rows and Item let a test read back what the
 * add-in wrote. The form extensions reach a form's private controls by field name. Tests run one
 * at a time, because parallelization is disabled for the assembly and the add-in, the settings and
 * the database path are all process-wide.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using EConnectProxy;
using Mono.Data.Sqlite;
using OutlookHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QIOutlookAddIn.Tests
{
    /// <summary>
    /// Each test gets a fresh copy of the sample store and the sample QI database, the add-in
    /// started in the host stand-in, default settings and the sample QI login.
    /// </summary>
    public abstract class AddInTest : IDisposable
    {
        protected readonly string Dir;
        protected readonly HostSession Host;
        /// <summary>
        /// Static, so it reads whatever ThisAddIn.oPlugin holds at the moment rather than anything
        /// this instance owns; it is only meaningful once the constructor has started the session.
        /// </summary>
        protected QIPlugin Plugin { get { return ThisAddIn.oPlugin; } }

        protected AddInTest()
        {
            Dir = Path.Combine(Path.GetTempPath(), "qitest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            string store = Path.Combine(Dir, "store.xml");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-store.xml"), store);
            Environment.SetEnvironmentVariable("QI_DATABASE", Path.Combine(Dir, "qi.db"));
            TEConnect.Seed(TEConnect.DatabaseFile);
            Properties.Settings.Default.Reset();
            foreach (System.Configuration.SettingsProperty sp in Properties.Settings.Default.Properties) // saved as they are (Mono saves a default as "")
                Properties.Settings.Default[sp.Name] = Properties.Settings.Default[sp.Name];
            Properties.Settings.Default.QIUserName = "eva";
            Properties.Settings.Default.Save();
            // Clears two private static fields of Globals by reflection; static values outlive a
            // test in the same process, so the next session would otherwise meet the values the
            // previous test left.
            foreach (string field in new[] { "_ThisAddIn", "_factory" })
                typeof(Globals).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Host = new HostSession(store);
            Plugin.SetUserPassword("tajne");
        }

        /// <summary>Rows of a query on the QI stand-in's database, values by column name.</summary>
        protected List<Dictionary<string, object>> Rows(string sql, params object[] args)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + TEConnect.DatabaseFile))
            {
                c.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, c))
                {
                    // Parameters are named by position: args[0] is @p0 and args[1] is @p1, so
                    // Rows("select * from _emails where PersonID = @p0", "101,10") binds "101,10".
                    for (int i = 0; i < args.Length; i++)
                        cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    using (SqliteDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            Dictionary<string, object> row = new Dictionary<string, object>();
                            for (int i = 0; i < r.FieldCount; i++)
                                row[r.GetName(i)] = r.GetValue(i);
                            rows.Add(row);
                        }
                }
            }
            return rows;
        }

        protected object Item(string folder, string subject)
        {
            foreach (object o in Host.FindFolder(folder).Items)
                if (((dynamic)o).Subject == subject)
                    return o;
            throw new Exception("No item " + subject + " in " + folder);
        }

        public void Dispose()
        {
            Plugin.DisconnectQI(false, true, true);
            // Pooled SQLite connections can keep qi.db open, so the pools are cleared before the
            // folder and everything in it is deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(Dir, true);
        }
    }
}

namespace QIOutlookAddIn.Tests
{
    internal static class FormExtensions
    {
        /// <summary>A control of a form by its field name (the designer keeps them private).</summary>
        public static T Ctl<T>(this System.Windows.Forms.Form form, string name)
        {
            // A wrong name makes GetField return null, which gives a NullReferenceException; a
            // wrong T gives an InvalidCastException. Either one fails the test at once.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        public static void Press(this System.Windows.Forms.Form form, string button)
        {
            // PerformClick runs the button's Click handlers synchronously, so a modal dialog they
            // open must be answered before Press returns.
            form.Ctl<System.Windows.Forms.Button>(button).PerformClick();
        }
    }
}
