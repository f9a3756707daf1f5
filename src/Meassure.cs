/*
 * Collects timing lines in an in-memory string and hands the whole block to the plugin log when a
 * measurement ends. StartMeassure records the start time, each Tick adds the milliseconds since
 * the previous tick, and EndMeassure adds the total time, passes the text to
 * ThisAddIn.oPlugin.AddStringToLog and resets the buffer.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QIOutlookAddIn
{
    internal class Meassure
    {
        string result = Environment.NewLine;
        DateTime tStart, tLast;
        string meassureName;
        bool meassuring;

        private void AddStringToLog(string text)
        {
            result = result + text + Environment.NewLine;
        }

        public void StartMeassure(string meassureName)
        {
            // A second start while a measurement is running is ignored, so the first name and
            // start time stay in force.
            if (!meassuring)
            {
                meassuring = true;
                tStart = DateTime.Now;
                tLast = tStart;
                this.meassureName = meassureName;
                AddStringToLog("Meassure " + meassureName + " started");
            }
        }

        public void Tick(string tickName)
        {
            // A tick with no measurement running starts a new measurement under the tick's name
            // and logs no time.
            if (!meassuring)
            {
                StartMeassure(tickName);
                return;
            }
            DateTime tNow = DateTime.Now;
            int ms = (int)(tNow - tLast).TotalMilliseconds;
            AddStringToLog("    " + meassureName + "." + tickName + " takes " + ms.ToString() + "ms");
            tLast = tNow;
        }

        public void EndMeassure()
        {
            if (meassuring)
            {
                DateTime tNow = DateTime.Now;
                int ms = (int)(tNow - tStart).TotalMilliseconds;
                AddStringToLog("Meassure " + meassureName + " ended. Completed in " + ms.ToString() + "ms");
                meassuring = false;
                ThisAddIn.oPlugin.AddStringToLog(result, false);
                result = Environment.NewLine;
            }
        }
    }
}
