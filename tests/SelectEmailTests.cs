/*
 * Checks the compose window's select-email button. The button opens the SelectEmail form, which
 * lists QI addresses matching a filter, and the chosen addresses become recipients of the open new
 * mail. Dialogs answers each form in turn: the first action runs the picker, and the second
 * answers the message box it raises. One test ticks rows; the other only highlights a row and
 * expects that row to be taken.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookHost;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class SelectEmailTests : AddInTest
    {
        [Fact]
        public void PickedQIAddressesBecomeRecipientsOfTheNewMail()
        {
            HostInspector compose = Host.NewMail();
            compose.Activate();
            using (new Dialogs(
                f =>
                {
                    SelectEmail form = (SelectEmail)f;
                    form.textBoxFilterValue.Text = "alfa";
                    f.Press("btnLoadQI");
                    ListView list = f.Ctl<ListView>("lvEmailList");
                    // The address is in the second column; sorting makes the check independent of
                    // list order.
                    Assert.Equal(new[] { "info@alfa.cz", "jan.novak@alfa.cz" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).OrderBy(a => a));
                    // Loading with an empty filter raises the message box answered by the second
                    // handler, whose text must be the empty-filter string; the list then holds two
                    // rows.
                    form.textBoxFilterValue.Text = "";
                    f.Press("btnLoadQI");
                    Assert.Equal(2, list.Items.Count);
                    foreach (ListViewItem i in list.Items)
                        i.Checked = true;
                    f.Press("btnOK");
                },
                Dialogs.Answer(DialogResult.OK, text => Assert.Equal(ThisAddIn.oPlugin.rs.GetString("strSelEmailEmptyFilter"), text))))
                Assert.True(compose.Ribbon.Click("btnSelectEmail"));
            MailItem mail = (MailItem)compose.Item;
            Assert.Equal(new[] { "info@alfa.cz", "jan.novak@alfa.cz" }, mail.Recipients.Cast<Recipient>().Select(r => r.Address).OrderBy(a => a));
        }

        [Fact]
        public void AHighlightedRowIsTakenWhenNoneIsTicked()
        {
            HostInspector compose = Host.NewMail();
            compose.Activate();
            using (new Dialogs(f =>
            {
                ((SelectEmail)f).textBoxFilterValue.Text = "jan.novak";
                f.Press("btnLoadQI");
                // No row is ticked, only the first one is selected, so the form must fall back to
                // the highlighted row.
                f.Ctl<ListView>("lvEmailList").Items[0].Selected = true;
                f.Press("btnOK");
            }))
                Assert.True(compose.Ribbon.Click("btnSelectEmail"));
            // A single recipient is expected, so no sorting is needed.
            Assert.Equal(new[] { "jan.novak@alfa.cz" }, ((MailItem)compose.Item).Recipients.Cast<Recipient>().Select(r => r.Address));
        }
    }
}
