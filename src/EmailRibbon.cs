/*
 * Compose-window ribbon whose button hands off to the plugin's ShowSelectEmail; its load handler
 * does nothing.
 */
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Ribbon;

namespace QIOutlookAddIn
{
  public partial class EmailRibbon
  {
    private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
    {
                
    }

    private void btnSelectEmail_Click(object sender, RibbonControlEventArgs e)
    {
      ThisAddIn.oPlugin.ShowSelectEmail();
    }
    
  }
}
