/*
 * Pairs an Outlook attachment with a display name and its position in the mail's attachments
 * collection, and ToString returns that name so list controls show it.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;

namespace QIOutlookAddIn
{
    public class AttachItem
    {
        public string displayName;   // zobrazované jméno
        public int index;            // index přílohy ve sbírce MailItem.Attachments
        public Attachment attachment;

        public override string ToString()
        {
            return displayName;
        }
    }
}
