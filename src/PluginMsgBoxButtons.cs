/*
 * Bit-flag button choices for plugin message boxes, so OK | Detail gives 3.
 */
using System;

namespace QIOutlookAddIn
{
    [Flags]
    public enum PluginMsgBoxButtons
    {
        None = 0,
        OK = 1,
        Detail = 2,
    }
}
