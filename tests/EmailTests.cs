using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class EmailTests : AddInTest
    {
        private const string MailWithAttachments = "Nabídka serverů";

        /// <summary>In SelectAction: leave the organisation filter, search by name, pick the only row.</summary>
        private static void PickAction(Form f, string name)
        {
            f.Ctl<CheckBox>("checkBoxAkceSubjektu").Checked = false;
            f.Ctl<TextBox>("textBoxFilterNazev").Text = name;
            f.Press("btnLoadQI");
            ListView list = f.Ctl<ListView>("lvActionList");
            Assert.Single(list.Items);
            list.Items[0].Selected = true;
            f.Press("btnOK");
        }

        [Fact]
        public void ReceivedMailGoesToQIWithPersonActionAndChosenAttachment()
        {
            MailItem mail = (MailItem)Item("Inbox", MailWithAttachments);
            Host.Select(mail);
            using (new Dialogs(
                f =>
                {
                    Assert.IsType<SendEmailToQI>(f);
                    Assert.Equal("Jan Novák", f.Ctl<TextBox>("textBoxPerson").Text);
                    Assert.Equal(0, f.Ctl<ComboBox>("comboBoxEmailType").SelectedIndex);
                    f.Press("btnSelectAction");
                    f.Press("btnSelectAttach");
                    f.Press("btnSave");
                },
                f => PickAction(f, "Školení"),
                f =>
                {
                    CheckedListBox list = (CheckedListBox)f.Controls.OfType<CheckedListBox>().Single();
                    Assert.Equal(2, list.Items.Count);
                    list.SetItemChecked(1, false);
                    f.DialogResult = DialogResult.OK;
                }))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSyncSelItem"));

            var email = Rows("select * from _emails").Single();
            Assert.Equal("101,10", email["PersonID"]);
            Assert.Equal("302,10", email["ActionID"]);
            Assert.Equal("1", email["DruhKom"]);
            Assert.Equal("jan.novak@alfa.cz", email["AdrOdes"]);
            var attachment = Rows("select * from _attachments").Single();
            Assert.Equal("nabidka.txt", attachment["filename"]);
            Assert.Equal((byte[])mail.Attachments[1].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37010102"), (byte[])attachment["content"]);
            Assert.Equal(true, mail.UserProperties.Find(QIPlugin.EmailIsInQIProp).Value);
            Assert.Contains("EmailIsInQI", File.ReadAllText(Path.Combine(Dir, "store.xml")));
        }

        [Fact]
        public void SeveralSelectedMailsAreStoredAtOnce()
        {
            Host.Select(Host.FindFolder("Inbox").Items.Cast<object>().Take(3).ToArray());
            using (new Dialogs(f =>
            {
                Assert.IsType<SendEmailToQI>(f);
                f.Press("btnSave");
            }))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSyncSelItem"));
            Assert.Equal(3, Rows("select * from _emails").Count);
        }

        [Fact]
        public void SaveWithATickedPersonButNoChosenOneOpensThePersonPicker()
        {
            Host.Select(Item("Inbox", MailWithAttachments));
            using (new Dialogs(
                f =>
                {
                    f.Ctl<TextBox>("textBoxPerson").Text = "Svobod";
                    f.Ctl<CheckBox>("checkBoxPerson").Checked = true;
                    f.Press("btnSave");
                    f.Close();
                },
                f => { Assert.IsType<SelectPerson>(f); f.DialogResult = DialogResult.Cancel; }))
                Host.ExplorerRibbon.Click("ribtnSyncSelItem");
            Assert.Empty(Rows("select * from _emails"));
        }
    }
}
