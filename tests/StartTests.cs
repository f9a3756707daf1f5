/*
 * Checks that the add-in starts in the test host and that its ribbons agree with their XML. The
 * first test looks at the explorer ribbon's labels and images, and at how enabled state and the
 * View tab follow the selected folder and item. The theory parses the custom UI for each ribbon
 * type and checks that every callback attribute names a public instance method on Ribbon.
 */
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Microsoft.Office.Interop.Outlook;
using OutlookHost;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class StartTests : AddInTest
    {
        [Fact]
        public void AddInStartsAndItsExplorerRibbonFollowsTheSelection()
        {
            Assert.NotNull(Plugin);
            HostRibbon ribbon = Host.ExplorerRibbon;
            foreach (string id in new[] { "ribtnSynchronize", "ribtnIncludeToSync", "ribtnSyncSelItem", "ribtnSelContactFromQI", "ribtnSettings" })
            {
                // The id serves as the failure message, so a failure names the button that lacks a
                // label.
                Assert.False(string.IsNullOrEmpty(ribbon[id].Label), id);
                Assert.NotNull(ribbon[id].Image);
            }
            Host.SelectFolder(Host.FindFolder("Calendar"));
            // Outlook collections are indexed from 1, so Items[1] is the folder's first item.
            Host.Select(Host.FindFolder("Calendar").Items[1]);
            // In the calendar, include-to-sync is enabled and the View tab is hidden; in the Inbox
            // both flip, and syncing the selected item is enabled.
            Assert.True(ribbon["ribtnIncludeToSync"].Enabled);
            Assert.False(ribbon["tabView"].Visible);

            Host.SelectFolder(Host.FindFolder("Inbox"));
            Host.Select(Host.FindFolder("Inbox").Items[1]);
            Assert.False(ribbon["ribtnIncludeToSync"].Enabled);
            Assert.True(ribbon["ribtnSyncSelItem"].Enabled);
            Assert.True(ribbon["tabView"].Visible);
        }

        [Theory]
        [InlineData("Microsoft.Outlook.Explorer")]
        [InlineData("Microsoft.Outlook.Appointment")]
        [InlineData("Microsoft.Outlook.Mail.Compose")]
        [InlineData("Microsoft.Outlook.Mail.Read")]
        public void RibbonXmlNamesOnlyCallbacksTheRibbonHas(string ribbonType)
        {
            XDocument xml = XDocument.Parse(new Ribbon().GetCustomUI(ribbonType));
            // Any attribute whose local name starts with on or get is taken as a callback, such as
            // onAction or getLabel; NotEmpty keeps the loop below from passing on an empty list.
            string[] callbacks = xml.Descendants().Attributes().Where(a => a.Name.LocalName.StartsWith("on") || a.Name.LocalName.StartsWith("get")).Select(a => a.Value).ToArray();
            Assert.NotEmpty(callbacks);
            foreach (string name in callbacks)
                Assert.True(typeof(Ribbon).GetMethod(name, BindingFlags.Public | BindingFlags.Instance) != null, name);
        }
    }
}
