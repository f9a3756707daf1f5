/*
 * Wraps the list of form regions belonging to an Outlook window and exposes the
 * TaskDescriptionPanel region among them.
 */
using Microsoft.Office.Tools.Outlook;
using System.Collections.Generic;

namespace QIOutlookAddIn
{
    [System.Diagnostics.DebuggerNonUserCode()]
    internal sealed class WindowFormRegionCollection : FormRegionCollectionBase
    {
        public WindowFormRegionCollection(IList<IFormRegion> list) : base(list)
        {
        }

        internal TaskDescriptionPanel TaskDescriptionPanel
        {
            get
            {
                // Matches the exact runtime type, so a derived type does not match; the first
                // match is returned, and null means none is present.
                foreach (IFormRegion item in this)
                    if (item.GetType() == typeof(TaskDescriptionPanel))
                        return (TaskDescriptionPanel)item;
                return null;
            }
        }
    }
}
