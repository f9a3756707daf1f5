using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// The plug-in core, created when the add-in starts.
        /// </summary>
        public static QIPlugin oPlugin;

        /// <summary>
        /// How a QI error is reported: Dlg shows a dialog, None only logs it.
        /// </summary>
        public enum TypHlas { None, Dlg }

        /// <summary>
        /// Kind of e-mail; comboBoxEmailType's index is the value minus 1.
        /// </summary>
        public enum EmailType { Unknown = 0, Received = 1, Sent = 2 }

        /// <summary>
        /// Action state code -> display text, filled by SelectAction from macro 8118160,10.
        /// </summary>
        public static NameValueCollection oActionStateList = new NameValueCollection();

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            oPlugin = new QIPlugin(this.Application);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            if (oPlugin != null)
                oPlugin.Shutdown();
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon();
        }

        /// <summary>
        /// Logs the exception and, unless bOnlyLog, shows it in PluginMessageBox with its detail.
        /// </summary>
        public static void DoException(System.Exception ex, string sText = "", bool bOnlyLog = false)
        {
            string msg = (sText != "" ? sText + Environment.NewLine : "") + ex.Message;
            if (oPlugin != null)
                oPlugin.AddStringToLog("Exception: " + msg + Environment.NewLine + ex.ToString(), false);
            if (!bOnlyLog)
            {
                using (PluginMessageBox box = new PluginMessageBox(msg, QIPlugin.PluginTitle, ex.ToString()))
                    box.ShowDialog();
            }
        }

        /// <summary>
        /// The control's location in the form's client area: its own plus its parents' locations.
        /// </summary>
        public static Point GetControlLocInForm(Control c)
        {
            Point p = c.Location;
            for (Control parent = c.Parent; parent != null && !(parent is Form); parent = parent.Parent)
                p.Offset(parent.Location);
            return p;
        }

        /// <summary>
        /// Bytes as hex text "0x..."; StringToByteArray is its inverse.
        /// </summary>
        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2 + 2);
            hex.Append("0x");
            foreach (byte b in ba)
                hex.AppendFormat("{0:X2}", b);
            return hex.ToString();
        }

        /// <summary>
        /// Hex text, with or without the "0x" prefix, back to bytes.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            if (hex.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                hex = hex.Substring(2);
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// ANSI bytes to text, as VB's StrConv(bin, vbUnicode).
        /// </summary>
        public static string ByteArrayToStrConvBinToHex(byte[] ba)
        {
            return Encoding.Default.GetString(ba);
        }

        /// <summary>
        /// Runs an application-server macro: >= 0 on success; on failure sResult holds the error text.
        /// </summary>
        public static int QICallMacroAS(string sMacroID, string sParam, out string sResult, TypHlas hlas = TypHlas.Dlg)
        {
            return oPlugin.CallMacro(false, sMacroID, sParam, out sResult, hlas);
        }

        /// <summary>
        /// Runs a client macro; the parameter may hold \0 separators.
        /// </summary>
        public static int QICallMacroClient(string sMacroID, string sParam, out string sResult)
        {
            return oPlugin.CallMacro(true, sMacroID, sParam, out sResult, TypHlas.Dlg);
        }
    }
}
