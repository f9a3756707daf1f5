using System;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public partial class QIPlugin
    {
        public void DoSendEmailToQI(MailItem oMailItem) { throw new NotImplementedException(); }
        public void DoSendEmailToQI(MailItem[] oMailItems) { throw new NotImplementedException(); }
        public void ShowSelectEmail() { throw new NotImplementedException(); }
        public void SyncEmailFlags(MAPIFolder oFolder) { throw new NotImplementedException(); }
        public void DoShowMailFlag(bool bShow) { throw new NotImplementedException(); }
    }
}
