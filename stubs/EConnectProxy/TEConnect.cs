// Stand-in for the QI server as the EConnectProxy library reaches it: a connection over a SQLite
// database file (QI_DATABASE). Datasets are tables, macros are done in code below.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace EConnectProxy
{
    public class TEConnect
    {
        private SqliteConnection Db;
        private int LastErr;
        private string LastErrText = "";

        /// <summary>
        /// Opens the database and checks the server name and port ("_server") and the user
        /// ("_users": by name and password, or with CurWinLogin by Windows login alone).
        /// Returns 0 on success, a negative error code otherwise (see GetLastErrText).
        /// </summary>
        public int Connect(string ServerName, string Port, string User, string Passwd, bool CurWinLogin)
        {
            Disconnect();
            string file = DatabaseFile;
            if (!File.Exists(file))
                return SetLastErr(-1, "QI database file '" + Path.GetFullPath(file) + "' does not exist (set QI_DATABASE or seed it).");
            var db = new SqliteConnection("Data Source=" + file + ";Version=3");
            try
            {
                db.Open();
                if (Scalar(db, "SELECT COUNT(*) FROM \"_server\" WHERE name = @p0 COLLATE NOCASE", (ServerName ?? "").Trim()) == 0)
                    return SetLastErr(-2, "Unknown QI server '" + ServerName + "'.", db);
                if (Scalar(db, "SELECT COUNT(*) FROM \"_server\" WHERE name = @p0 COLLATE NOCASE AND port = @p1", (ServerName ?? "").Trim(), (Port ?? "").Trim()) == 0)
                    return SetLastErr(-3, "Wrong port " + Port + " for the QI server '" + ServerName + "'.", db);
                if (CurWinLogin)
                {
                    string login = string.IsNullOrEmpty(User) ? Environment.UserName : User;
                    string shortLogin = login.Substring(login.LastIndexOf('\\') + 1);
                    if (Scalar(db, "SELECT COUNT(*) FROM \"_users\" WHERE winlogin = @p0 COLLATE NOCASE OR winlogin = @p1 COLLATE NOCASE", login, shortLogin) == 0)
                        return SetLastErr(-4, "No QI user has the Windows login '" + login + "'.", db);
                }
                else if (Scalar(db, "SELECT COUNT(*) FROM \"_users\" WHERE name = @p0 COLLATE NOCASE AND password = @p1", User ?? "", Passwd ?? "") == 0)
                    return SetLastErr(-4, "Wrong user name or password.", db);
            }
            catch (Exception ex)
            {
                return SetLastErr(-1, "QI database '" + file + "' cannot be read: " + ex.Message, db);
            }
            Db = db;
            return SetLastErr(0, "");
        }

        public int Disconnect()
        {
            if (Db != null)
                Db.Dispose();
            Db = null;
            return 0;
        }

        public bool Connected() { return Db != null; }

        /// <summary>
        /// A dataset over the table (or view) named exactly as DSID.
        /// </summary>
        public TEDataSet CreateDS(string DSID)
        {
            if (Db == null)
                throw new InvalidOperationException("Not connected to the QI server.");
            var columns = new List<string>();
            using (var cmd = new SqliteCommand("PRAGMA table_info(\"" + (DSID ?? "").Replace("\"", "\"\"") + "\")", Db))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                    columns.Add(r.GetString(1));
            if (columns.Count == 0 || DSID.StartsWith("_"))
            {
                SetLastErr(-6, "Dataset " + DSID + " does not exist.");
                throw new ArgumentException(LastErrText);
            }
            bool isTable = Scalar(Db, "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @p0", DSID) > 0;
            return new TEDataSet(Db, DSID, columns, isTable);
        }

        /// <summary>
        /// Application-server macros: 8118160,10 (value lists), 17153014,10 (action description),
        /// 11565209,10 (e-mail connection of a person or org).
        /// </summary>
        public int CallMacroAS(string MacroID, string Param, out string Result)
        {
            return RunMacro(MacroID, Param, out Result, false);
        }

        /// <summary>
        /// Client macros: 8119491,10 (stores an e-mail with its attachments).
        /// </summary>
        public int CallMacroClient(string MacroID, string Param, out string Result)
        {
            return RunMacro(MacroID, Param, out Result, true);
        }

        public int GetLastErr() { return LastErr; }
        public string GetLastErrText() { return LastErrText; }

        /// <summary>
        /// The database file: environment variable QI_DATABASE, else "qi.db" in the current directory.
        /// </summary>
        public static string DatabaseFile
        {
            get
            {
                string f = Environment.GetEnvironmentVariable("QI_DATABASE");
                return string.IsNullOrEmpty(f) ? Path.Combine(Environment.CurrentDirectory, "qi.db") : f;
            }
        }

        /// <summary>
        /// (Re)creates DatabaseFile from seed.sql next to this assembly; an existing file is replaced.
        /// </summary>
        public static void Seed(string DatabaseFile)
        {
            string script = Path.Combine(Path.GetDirectoryName(typeof(TEConnect).Assembly.Location), "seed.sql");
            if (File.Exists(DatabaseFile))
                File.Delete(DatabaseFile);
            using (var db = new SqliteConnection("Data Source=" + DatabaseFile + ";Version=3"))
            {
                db.Open();
                using (var cmd = new SqliteCommand(File.ReadAllText(script, Encoding.UTF8), db))
                    cmd.ExecuteNonQuery();
            }
        }

        private int SetLastErr(int code, string text, SqliteConnection toClose = null)
        {
            if (toClose != null)
                toClose.Dispose();
            LastErr = code;
            LastErrText = text;
            return code;
        }

        private int RunMacro(string MacroID, string Param, out string Result, bool client)
        {
            Result = "";
            if (Db == null)
            {
                Result = "Not connected to the QI server.";
                return SetLastErr(-5, Result);
            }
            try
            {
                if (client && MacroID == "8119491,10")
                    Result = MacroStoreEmail(Param ?? "");
                else if (!client && MacroID == "8118160,10")
                    Result = MacroFieldValues(Split(Param, '\t'));
                else if (!client && MacroID == "17153014,10")
                    Result = MacroActionDescription(Param ?? "");
                else if (!client && MacroID == "11565209,10")
                    Result = MacroEmailConnection(Split(Param, '\t'));
                else
                    throw new MacroException((client ? "Client" : "AS") + " macro " + MacroID + " does not exist.");
                SetLastErr(0, "");
                return 0;
            }
            catch (Exception ex)
            {
                Result = ex is MacroException ? ex.Message : "Macro " + MacroID + " failed: " + ex.Message;
                return SetLastErr(-7, Result);
            }
        }

        private class MacroException : Exception
        {
            public MacroException(string msg) : base(msg) { }
        }

        /// <summary>
        /// key=value pairs joined by sep; a value is everything after the first '='.
        /// </summary>
        private static Dictionary<string, string> Split(string param, char sep)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (param ?? "").Split(sep))
            {
                int i = pair.IndexOf('=');
                if (i > 0)
                    d[pair.Substring(0, i)] = pair.Substring(i + 1);
            }
            return d;
        }

        private static string Get(Dictionary<string, string> d, string key)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : "";
        }

        /// <summary>
        /// "ic,u" split at the first comma.
        /// </summary>
        private static string[] Key(string id)
        {
            int i = (id ?? "").IndexOf(',');
            if (i <= 0)
                throw new MacroException("'" + id + "' is not a record ID (ic,u).");
            return new[] { id.Substring(0, i).Trim(), id.Substring(i + 1).Trim() };
        }

        /// <summary>
        /// 8118160,10: DSID, FieldName, Param=fiValues|fiDisplayValues gives the comma-separated
        /// values or labels of that field's value list ("_fieldvalues").
        /// </summary>
        private string MacroFieldValues(Dictionary<string, string> p)
        {
            string what = Get(p, "Param");
            string col = what == "fiValues" ? "value" : what == "fiDisplayValues" ? "label" : null;
            if (col == null)
                throw new MacroException("Unknown Param '" + what + "'; expected fiValues or fiDisplayValues.");
            var list = Rows("SELECT " + col + " FROM \"_fieldvalues\" WHERE dsid = @p0 AND field = @p1 ORDER BY ord", Get(p, "DSID"), Get(p, "FieldName"));
            if (list.Count == 0)
                throw new MacroException("Field " + Get(p, "FieldName") + " of dataset " + Get(p, "DSID") + " has no value list.");
            return string.Join(",", list.Select(r => Convert.ToString(r[0])));
        }

        /// <summary>
        /// 17153014,10: the description ("popis") of the action "ic,u" in 8118112,10.
        /// </summary>
        private string MacroActionDescription(string id)
        {
            var k = Key(id);
            var rows = Rows("SELECT popis FROM \"8118112,10\" WHERE ic = @p0 AND u = @p1", k[0], k[1]);
            if (rows.Count == 0)
                throw new MacroException("Action " + id + " was not found.");
            return rows[0][0] is DBNull ? "" : Convert.ToString(rows[0][0]);
        }

        /// <summary>
        /// 11565209,10: Akce=0 asks whether Email is already an e-mail connection of RelID ("" if so;
        /// "jeClen" if not but the person RelID is a member of OrgID; null otherwise).
        /// Akce=1 adds that e-mail connection to RelID and gives "".
        /// </summary>
        private string MacroEmailConnection(Dictionary<string, string> p)
        {
            string email = Get(p, "Email").Trim(), orgId = Get(p, "OrgID");
            var rel = Key(Get(p, "RelID"));
            if (email == "")
                throw new MacroException("Email is empty.");
            const string conn = "\"26567375,10\"";
            if (Get(p, "Akce") == "0")
            {
                if (Count("SELECT COUNT(*) FROM " + conn + " WHERE \"26567377,10\" = 'e-mail' AND \"26567379,10\" = @p0 AND ic_a = @p1 AND u_a = @p2", email, rel[0], rel[1]) > 0)
                    return "";
                if (orgId != "")
                {
                    var org = Key(orgId);
                    if (Count("SELECT COUNT(*) FROM \"8118062,10\" WHERE \"8118080,10.ic_a\" = @p0 AND \"8118080,10.u_a\" = @p1"
                        + " AND ((ic = @p2 AND u = @p3) OR (\"13973060,10.ic\" = @p2 AND \"13973060,10.u\" = @p3))", rel[0], rel[1], org[0], org[1]) > 0)
                        return "jeClen";
                }
                return null;
            }
            if (Get(p, "Akce") != "1")
                throw new MacroException("Unknown Akce '" + Get(p, "Akce") + "'.");
            // A person gets its name and org; an org (or branch) its name, a branch also the branch columns.
            var person = Rows("SELECT p.\"8081031,10\", p.\"8080841,10.ic_b\", p.\"8080841,10.u_b\", o.\"8118104,10\" FROM \"8080838,10\" p"
                + " LEFT JOIN \"_orgs\" o ON o.ic = p.\"8080841,10.ic_b\" AND o.u = p.\"8080841,10.u_b\" AND o.\"13973060,10.ic\" IS NULL"
                + " WHERE p.ic = @p0 AND p.u = @p1", rel[0], rel[1]);
            object[] v;
            if (person.Count > 0)
                v = new object[] { 1, person[0][0], person[0][1], person[0][2], person[0][3], null, null, null };
            else
            {
                var org = Rows("SELECT \"8118104,10\", \"13973778,10\", \"13973060,10.ic\", \"13973060,10.u\" FROM \"_orgs\""
                    + " WHERE (ic = @p0 AND u = @p1 AND \"13973060,10.ic\" IS NULL) OR (\"13973060,10.ic\" = @p0 AND \"13973060,10.u\" = @p1)", rel[0], rel[1]);
                if (org.Count == 0)
                    throw new MacroException("No person or organisation has the ID " + Get(p, "RelID") + ".");
                var o = org[0];
                v = new object[] { 2, o[2] is DBNull ? o[0] : o[1], null, null, null, o[2], o[3], o[1] };
            }
            Exec("INSERT INTO " + conn + " (ic, u, ic_a, u_a, ic_b, u_b, \"26567377,10\", \"26567379,10\", \"8129803,10\", \"26567393,10\","
                + " \"26567390,10.ic\", \"26567390,10.u\", \"26567425,10\", \"26567403,10.ic\", \"26567403,10.u\", \"26567426,10\")"
                + " VALUES ((SELECT IFNULL(MAX(ic), 0) + 1 FROM " + conn + "), 10, @p0, @p1, 8469, 10, 'e-mail', @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)",
                rel[0], rel[1], email, v[0], v[1], v[2], v[3], v[4], v[5], v[6], v[7]);
            return "";
        }

        /// <summary>
        /// Columns of "_emails" that 8119491,10 fills from the keys of the same name.
        /// </summary>
        private static readonly string[] EmailKeys = { "IdentZpravy", "AdrOdes", "Komu", "Kopie", "Skryta", "AdrOdpoved", "DatOdes",
            "DatVytv", "DruhKom", "FormatTextu", "HTMLText", "IdentOdes", "Predmet", "TextZpravy", "EmailEntryID", "PrenasetPrilohy",
            "Poznamka", "PersonID", "OrgID", "ActionID", "DocumentID", "DataVersion" };

        /// <summary>
        /// 8119491,10: Akce=1 stores the e-mail ("_emails") and its attachments ("_attachments")
        /// and gives the new "ic,u"; Akce=0 gives "1" when the e-mail (by IdentZpravy, else
        /// EmailEntryID) is stored already, else "0".
        /// </summary>
        private string MacroStoreEmail(string param)
        {
            var p = Split(param, '\0');
            string ident = Get(p, "IdentZpravy"), entryId = Get(p, "EmailEntryID");
            if (Get(p, "Akce") == "0")
            {
                if (ident != "")
                    return Count("SELECT COUNT(*) FROM \"_emails\" WHERE IdentZpravy = @p0", ident) > 0 ? "1" : "0";
                return entryId != "" && Count("SELECT COUNT(*) FROM \"_emails\" WHERE EmailEntryID = @p0", entryId) > 0 ? "1" : "0";
            }
            if (Get(p, "Akce") != "1")
                throw new MacroException("Unknown Akce '" + Get(p, "Akce") + "'.");
            using (var tr = Db.BeginTransaction())
            {
                long ic = Count("SELECT IFNULL(MAX(ic), 0) + 1 FROM \"_emails\"");
                var values = new List<object> { ic };
                values.AddRange(EmailKeys.Select(k => p.ContainsKey(k) ? p[k] : null));
                Exec("INSERT INTO \"_emails\" (ic, u, " + string.Join(", ", EmailKeys) + ") VALUES (@p0, 10, "
                    + string.Join(", ", EmailKeys.Select((k, i) => "@p" + (i + 1))) + ")", values.ToArray());
                AddAttachments(ic, Get(p, "Prilohy"), false);
                AddAttachments(ic, Get(p, "VlozenePril"), true);
                tr.Commit();
                return ic + ",10";
            }
        }

        /// <summary>
        /// Entries joined by U+0001, each "key=FileName:0x&lt;hex&gt;".
        /// </summary>
        private void AddAttachments(long ic, string list, bool inline)
        {
            foreach (string entry in list.Split('\u0001'))
            {
                if (entry == "")
                    continue;
                int eq = entry.IndexOf('='), colon = eq < 0 ? -1 : entry.IndexOf(':', eq + 1);
                if (colon < 0)
                    throw new MacroException("Attachment entry '" + entry.Substring(0, Math.Min(entry.Length, 60)) + "' is not key=FileName:hex.");
                Exec("INSERT INTO \"_attachments\" (email_ic, email_u, key, filename, content, inline) VALUES (@p0, 10, @p1, @p2, @p3, @p4)",
                    ic, entry.Substring(0, eq), entry.Substring(eq + 1, colon - eq - 1), Hex(entry.Substring(colon + 1)), inline ? 1 : 0);
            }
        }

        private static byte[] Hex(string s)
        {
            s = s.Trim();
            if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                s = s.Substring(2);
            if (s.Length % 2 != 0 || !Regex.IsMatch(s, "^[0-9A-Fa-f]*$"))
                throw new MacroException("Attachment content is not 0x followed by hex digits.");
            var b = new byte[s.Length / 2];
            for (int i = 0; i < b.Length; i++)
                b[i] = Convert.ToByte(s.Substring(i * 2, 2), 16);
            return b;
        }

        private SqliteCommand Command(string sql, object[] args) { return Command(Db, sql, args); }

        private static SqliteCommand Command(SqliteConnection db, string sql, object[] args)
        {
            var cmd = new SqliteCommand(sql, db);
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }

        private static long Scalar(SqliteConnection db, string sql, params object[] args)
        {
            using (var cmd = Command(db, sql, args))
                return Convert.ToInt64(cmd.ExecuteScalar());
        }

        private long Count(string sql, params object[] args) { return Scalar(Db, sql, args); }

        private void Exec(string sql, params object[] args)
        {
            using (var cmd = Command(sql, args))
                cmd.ExecuteNonQuery();
        }

        private List<object[]> Rows(string sql, params object[] args)
        {
            var list = new List<object[]>();
            using (var cmd = Command(sql, args))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    r.GetValues(row);
                    list.Add(row);
                }
            return list;
        }
    }
}
