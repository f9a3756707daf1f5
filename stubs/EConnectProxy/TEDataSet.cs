// Stand-in for EConnectProxy.TEDataSet of the QI server: one SQLite table (or view) named as the
// dataset ID, one column per field ID. Rows are read into memory on Open.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace EConnectProxy
{
    public class TEDataSet
    {
        private readonly SqliteConnection Db;
        private readonly string Table;
        private readonly List<string> Columns;
        private readonly bool IsTable;
        private readonly Dictionary<string, string> Params = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private List<object[]> Rows = new List<object[]>();
        private Dictionary<string, int> Index;
        private int Pos;
        private bool IsOpen;
        // Values set since Insert or Edit; null when not editing.
        private Dictionary<string, string> Pending;
        private bool Inserting;

        internal TEDataSet(SqliteConnection db, string table, List<string> columns, bool isTable)
        {
            Db = db;
            Table = table;
            Columns = columns;
            IsTable = isTable;
            Index = columns.Select((c, i) => new { c, i }).ToDictionary(x => x.c, x => x.i + 1);
        }

        /// <summary>
        /// FILTER is the WHERE clause of the next Open; GETALL, ACCESSTYPE, TIMEWHERE, CHECKRIGHTS,
        /// NOMACROS and PARAMS are kept but change nothing.
        /// </summary>
        public void SetParam(string Name, string Value) { Params[Name] = Value; }

        /// <summary>
        /// SELECT * FROM the dataset WHERE FILTER (all rows for an empty FILTER).
        /// </summary>
        public void Open()
        {
            string filter;
            Params.TryGetValue("FILTER", out filter);
            Load(string.IsNullOrWhiteSpace(filter) ? "" : " WHERE " + AddLikeEscape(filter));
        }

        /// <summary>
        /// Opens with no rows, for Insert.
        /// </summary>
        public void OpenEmpty() { Load(" WHERE 0"); }

        public void Close()
        {
            Rows = new List<object[]>();
            Pending = null;
            IsOpen = false;
        }

        public void DestroyDS() { Close(); }
        public bool Active() { return IsOpen; }
        public bool EOF() { return !IsOpen || Pos >= Rows.Count; }
        public void Next() { if (Pos < Rows.Count) Pos++; }
        public int RecordCount() { return IsOpen ? Rows.Count : 0; }

        /// <summary>
        /// The field's value in the current row as text; null for NULL, an empty value or no row.
        /// </summary>
        public string GetFieldValue(string FieldName)
        {
            object v = Value(FieldName);
            if (v == null || v is DBNull)
                return null;
            string s = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(v, CultureInfo.InvariantCulture);
            return s == "" ? null : s;
        }

        /// <summary>
        /// As GetFieldValue, dates as "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public string GetFieldANSIValue(string FieldName)
        {
            string s = GetFieldValue(FieldName);
            DateTime d;
            if (s != null && Regex.IsMatch(s, @"^\d{4}-\d\d-\d\d([ T]\d\d:\d\d(:\d\d(\.\d+)?)?)?$")
                && DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d.ToString("yyyy-MM-dd HH:mm:ss");
            return s;
        }

        /// <summary>
        /// 1 for a field of this dataset, 0 for any other name.
        /// </summary>
        public int GetFieldAccessType(string FieldName) { return Columns.Contains(FieldName) ? 1 : 0; }

        /// <summary>
        /// Starts a new row; Post stores it.
        /// </summary>
        public void Insert()
        {
            CheckOpen();
            Pending = new Dictionary<string, string>();
            Inserting = true;
        }

        /// <summary>
        /// Starts editing the current row; Post stores it.
        /// </summary>
        public void Edit()
        {
            CheckOpen();
            if (EOF())
                throw new InvalidOperationException("Dataset " + Table + " has no current row to edit.");
            if (!IsTable)
                throw new InvalidOperationException("Dataset " + Table + " is read-only.");
            Pending = new Dictionary<string, string>();
            Inserting = false;
        }

        public void SetFieldANSIValue(string FieldName, string Value)
        {
            if (Pending == null)
                throw new InvalidOperationException("Dataset " + Table + " is not in Insert or Edit mode.");
            if (!Columns.Contains(FieldName))
                throw new ArgumentException("Field " + FieldName + " does not exist in dataset " + Table + ".");
            Pending[FieldName] = Value;
        }

        /// <summary>
        /// INSERTs or UPDATEs the pending values; a new row gets the next "ic" and u = 10 unless they
        /// were set. The current row then shows the stored values.
        /// </summary>
        public void Post()
        {
            if (Pending == null)
                throw new InvalidOperationException("Dataset " + Table + " is not in Insert or Edit mode.");
            string t = Quote(Table);
            var names = Pending.Keys.ToList();
            var cmd = new SqliteCommand("", Db);
            for (int i = 0; i < names.Count; i++)
                cmd.Parameters.AddWithValue("@p" + i, (object)Pending[names[i]] ?? DBNull.Value);
            var cols = names.Select(Quote).ToList();
            var vals = names.Select((n, i) => "@p" + i).ToList();
            if (Inserting)
            {
                if (!IsTable)
                    throw new InvalidOperationException("Dataset " + Table + " is read-only.");
                if (Columns.Contains("ic") && !Pending.ContainsKey("ic"))
                {
                    cols.Add("ic");
                    vals.Add("(SELECT IFNULL(MAX(ic), 0) + 1 FROM " + t + ")");
                }
                if (Columns.Contains("u") && !Pending.ContainsKey("u"))
                {
                    cols.Add("u");
                    vals.Add("10");
                }
                cmd.CommandText = cols.Count == 0 ? "INSERT INTO " + t + " DEFAULT VALUES"
                    : "INSERT INTO " + t + " (" + string.Join(", ", cols) + ") VALUES (" + string.Join(", ", vals) + ")";
            }
            else if (cols.Count > 0)
            {
                cmd.CommandText = "UPDATE " + t + " SET " + string.Join(", ", cols.Select((c, i) => c + " = " + vals[i])) + " WHERE rowid = @rowid";
                cmd.Parameters.AddWithValue("@rowid", Rows[Pos][0]);
            }
            using (cmd)
                if (cmd.CommandText != "")
                    cmd.ExecuteNonQuery();
            var row = Inserting ? Read("SELECT rowid, * FROM " + t + " WHERE rowid = last_insert_rowid()")
                : Read("SELECT rowid, * FROM " + t + " WHERE rowid = @p0", Rows[Pos][0]);
            Pending = null;
            if (Inserting)
            {
                Rows.Add(row[0]);
                Pos = Rows.Count - 1;
            }
            else
                Rows[Pos] = row[0];
        }

        private void CheckOpen()
        {
            if (!IsOpen)
                throw new InvalidOperationException("Dataset " + Table + " is not open.");
        }

        private object Value(string FieldName)
        {
            int i;
            if (!Index.TryGetValue(FieldName ?? "", out i))
                throw new ArgumentException("Field " + FieldName + " does not exist in dataset " + Table + ".");
            string p;
            if (Pending != null && Pending.TryGetValue(FieldName, out p))
                return p;
            if (EOF() || (Pending != null && Inserting))
                return null;
            return Rows[Pos][i];
        }

        /// <summary>
        /// Reads the rows; column 0 is the rowid for tables (null for views), field i is column i + 1.
        /// </summary>
        private void Load(string where)
        {
            Close();
            Rows = Read("SELECT " + (IsTable ? "rowid" : "NULL") + ", * FROM " + Quote(Table) + where);
            Pos = 0;
            IsOpen = true;
        }

        private List<object[]> Read(string sql, params object[] args)
        {
            var list = new List<object[]>();
            using (var cmd = new SqliteCommand(sql, Db))
            {
                for (int i = 0; i < args.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, args[i]);
                try
                {
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            var row = new object[r.FieldCount];
                            r.GetValues(row);
                            list.Add(row);
                        }
                }
                catch (SqliteException ex)
                {
                    throw new InvalidOperationException("Dataset " + Table + ": " + ex.Message + " (" + sql + ")", ex);
                }
            }
            return list;
        }

        private static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }

        // A string literal, a quoted identifier, or LIKE with its pattern literal (not yet followed by ESCAPE).
        private static readonly Regex LikeRx = new Regex(@"'(?:[^']|'')*'|""[^""]*""|\blike\s*('(?:[^']|'')*')(?!\s*escape\b)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The forms escape \ % _ in like patterns with a backslash; SQLite needs ESCAPE '\' for that.
        /// </summary>
        internal static string AddLikeEscape(string filter)
        {
            return LikeRx.Replace(filter, m => m.Groups[1].Success ? m.Value + " ESCAPE '\\'" : m.Value);
        }
    }
}
