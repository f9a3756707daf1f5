/*
 * Static string helpers that split a value at the first separator, convert between a
 * NameValueCollection and a key=value text form, substitute defaults for null or empty values, and
 * escape text for LIKE-style filters with backslash-escaped wildcards and doubled apostrophes.
 */
using System;

namespace QIOutlookAddIn
{
    class QIStrings
    {
        public static string LByStr(string Value, string Sep)
        {
            string result = "";
            int p = Value.IndexOf(Sep);
            // Only a match after index 0 splits, so a leading separator counts as absent:
            // LByStr("a,b", ",") gives "a", but LByStr(",b", ",") returns ",b" unchanged.
            if (p > 0)
                result = Value.Substring(0, p);
            else
                result = Value;
            return result;
        }
        public static string RByStr(string Value, string Sep)
        {
            string result = "";
            int p = Value.IndexOf(Sep);
            // The result starts one character past the match, so RByStr("a,b", ",") gives "b".
            if (p > 0)
                result = Value.Substring(p + 1);
            else
                result = Value;
            return result;
        }
        public static string LByID(string ID)
        { return LByStr(ID, ","); }
        public static string RByID(string ID)
        { return RByStr(ID, ","); }
        public static string NameValueCollectionToString(System.Collections.Specialized.NameValueCollection NameValueCol, char Separator)
        {
            
            string result = "";
      
            foreach (string key in NameValueCol.AllKeys)
            {
                if (result.Length > 0)
                    result += Separator.ToString();
                // A key holding several values is read back as one comma-joined string, such as
                // a=1,2.
                result += key + "=" + NameValueCol[key];
            }

            return result;
        }

        public static System.Collections.Specialized.NameValueCollection StringToNameValueCollection(string Param, char LineSeparator, char ValueSeparator)
        {

            System.Collections.Specialized.NameValueCollection result =
                new System.Collections.Specialized.NameValueCollection();

            if (Param != null && Param != "")
            {
                string[] lines = Param.Split(LineSeparator);
                string[] vline;
                foreach(string line in lines)
                {
                    vline = line.Split(ValueSeparator);
                    // Lines without exactly one value separator are dropped, so "a=1;b;c=2=3"
                    // yields only a=1, while repeated keys gather several values through Add.
                    if (vline.Length == 2)
                        result.Add(vline[0], vline[1]);
                }
            }

            return result;

        }

        public static string IsNull(string AValue)
        {
            if (AValue == null)
                AValue = "";
            return AValue;
        }
        public static string IsNullNum(string AValue)
        {
            if (AValue == null || AValue == "")
                AValue = "0";
            return AValue;
        }

        public static string WhereEscapeChar(string S)
        {
            // Backslashes are doubled first, so the backslashes added before % and _ are not
            // doubled again: "5%_x" becomes "5\%\_x".
            return S.Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_");
        }

        public static string DoubleApostrophe(string S)
        {
            return S.Replace("'", "''"); 
        }

        public static string CheckFilterStr(string S)
        {
            return DoubleApostrophe(WhereEscapeChar(S));
        }
    }
    

    
}
