/*
 * Handles the button on the read-mail ribbon. It takes the item open in Outlook's active inspector
 * and, if that item is a mail item, passes it to the plugin's DoSendEmailToQI. The load handler
 * does nothing.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Office.Interop.Outlook;

namespace QIOutlookAddIn
{
    public partial class EmailReadRibbon
    {
        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {

        }

        private void btnSendEmailToQI_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                Inspector oInspc = ThisAddIn.oPlugin.oOutlook.ActiveInspector();
                // Any other item type is skipped without a message.
                if (oInspc.CurrentItem is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    var oMail = (oInspc.CurrentItem) as Microsoft.Office.Interop.Outlook.MailItem;
                    ThisAddIn.oPlugin.DoSendEmailToQI(oMail);
                }
            }
            catch (System.Exception ex)
            {
                // Failures land here, such as a null inspector when no message window is open.
                ThisAddIn.DoException(ex, "");
            }
        }
    }
}
