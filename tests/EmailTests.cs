/*
 * Tests that the add-in stores mails in QI, from end to end. A test selects items in the host and
 * clicks the explorer ribbon button ribtnSyncSelItem inside a using Dialogs block. The block's
 * steps answer each modal window in the order it opens. The test then checks the rows left in
 * _emails, in _attachments and in the person address table. Steps nest: when a step presses a
 * button that opens another dialog, the next step answers that dialog before Press returns.
 * Disposing the Dialogs at the end of the using fails the test on a failed step, an unanswered
 * window or a step that never ran.
 */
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
            // Unticking the organisation filter lets the name search list actions of any subject;
            // Assert.Single fails the step if the name matches no row or several rows.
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
            // The steps come in this order: the SendEmailToQI form, then SelectAction opened by
            // btnSelectAction, then the attachment chooser opened by btnSelectAttach. btnSave runs
            // only after both nested dialogs have closed.
            using (new Dialogs(
                f =>
                {
                    Assert.IsType<SendEmailToQI>(f);
                    // Jan Novák and type index 0 are what the form preselects for this received
                    // mail before anything is pressed.
                    Assert.Equal("Jan Novák", f.Ctl<TextBox>("textBoxPerson").Text);
                    Assert.Equal(0, f.Ctl<ComboBox>("comboBoxEmailType").SelectedIndex);
                    f.Press("btnSelectAction");
                    f.Press("btnSelectAttach");
                    f.Press("btnSave");
                },
                f => PickAction(f, "Školení"),
                f =>
                {
                    CheckedListBox list = f.Controls.OfType<CheckedListBox>().Single();
                    Assert.Equal(2, list.Items.Count);
                    // Of the two attachments offered, only the first stays ticked, which is why
                    // _attachments later holds a single row, for nabidka.txt.
                    list.SetItemChecked(1, false);
                    // Checks that both OK and Cancel lie inside their parent's client area, so
                    // neither is cut off the dialog.
                    foreach (Button b in new[] { (Button)f.AcceptButton, (Button)f.CancelButton })
                        Assert.True(b.Parent.ClientRectangle.Contains(b.Bounds), b.Text + " lies off the dialog");
                    ((Button)f.AcceptButton).PerformClick();
                }))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSyncSelItem"));

            var email = Rows("select * from _emails").Single();
            // IDs come back as strings such as "101,10"; the action ID is the one picked through
            // the Školení search.
            Assert.Equal("101,10", email["PersonID"]);
            Assert.Equal("302,10", email["ActionID"]);
            Assert.Equal("1", email["DruhKom"]);
            Assert.Equal("jan.novak@alfa.cz", email["AdrOdes"]);
            var attachment = Rows("select * from _attachments").Single();
            Assert.Equal("nabidka.txt", attachment["filename"]);
            // The stored content must equal, byte for byte, what the first attachment returns for
            // that property through its PropertyAccessor.
            Assert.Equal((byte[])mail.Attachments[1].PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37010102"), (byte[])attachment["content"]);
            Assert.Equal(true, mail.UserProperties.Find(QIPlugin.EmailIsInQIProp).Value);
            // Finding the property name in store.xml shows that the flag was written to the store
            // file, not only set in memory.
            Assert.Contains(QIPlugin.EmailIsInQIProp, File.ReadAllText(Path.Combine(Dir, "store.xml")));
        }

        [Fact]
        public void SeveralSelectedMailsAreStoredAtOnce()
        {
            // The first three Inbox items are selected; a single SendEmailToQI dialog and one save
            // must give three _emails rows.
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
                    // A typed name with checkBoxPerson ticked but no person picked makes Save open
                    // SelectPerson, which is the second step. After that is cancelled, the form is
                    // closed, so nothing is written.
                    f.Ctl<TextBox>("textBoxPerson").Text = "Svobod";
                    f.Ctl<CheckBox>("checkBoxPerson").Checked = true;
                    f.Press("btnSave");
                    f.Close();
                },
                f => { Assert.IsType<SelectPerson>(f); f.DialogResult = DialogResult.Cancel; }))
                Host.ExplorerRibbon.Click("ribtnSyncSelItem");
            Assert.Empty(Rows("select * from _emails"));
        }
            /// <summary>
            /// Attaches the same file twice. The second copy gets logo1 under that property, and
            /// the HTML body refers to cid:logo1.
            /// </summary>
            [Fact]
        public void SentMailIsDetectedAndOnlyRegularAttachmentsAreOffered()
        {
            MailItem mail = (MailItem)Item("Sent Items", "RE: Nabídka serverů");
            string file = Path.Combine(Dir, "smlouva.txt");
            File.WriteAllText(file, "smlouva");
            mail.Attachments.Add(file);
            mail.Attachments.Add(file).PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001E", "logo1");
            mail.HTMLBody = "<p>Dobrý den</p><img src=\"cid:logo1\">";
            mail.Save();
            Host.SelectFolder(Host.FindFolder("Sent Items"));
            Host.Select(mail);
            using (new Dialogs(f =>
            {
                // Type index 1 and the recipient's address in the e-mail box show that the mail
                // was recognised as sent.
                Assert.Equal(1, f.Ctl<ComboBox>("comboBoxEmailType").SelectedIndex);
                Assert.Equal("jan.novak@alfa.cz", ((SendEmailToQI)f).comboBoxEmail.Text);
                // The field holds exactly one file name although two copies of smlouva.txt are
                // attached, so the copy referenced from the body is left out.
                Assert.Equal("smlouva.txt", f.Ctl<TextBox>("textBoxSelectedAttach").Text);
                f.Close();
            }))
                Host.ExplorerRibbon.Click("ribtnSyncSelItem");
        }

        [Fact]
        public void AnAddressNewToTheChosenPersonIsAddedWhenTheUserAgrees()
        {
            Host.Select(Item("Inbox", "Faktura 2026-117"));
            using (new Dialogs(
                f =>
                {
                    f.Ctl<TextBox>("textBoxPerson").Text = "Svobod";
                    f.Ctl<CheckBox>("checkBoxPerson").Checked = true;
                    // btnSelectPerson opens SelectPerson, where the first listed match is chosen.
                    // btnSave then asks in a message box whether to add the mail's address, and
                    // the third step answers Yes.
                    f.Press("btnSelectPerson");
                    f.Press("btnSave");
                },
                f =>
                {
                    ListView list = f.Ctl<ListView>("lvPersonList");
                    list.Items[0].Selected = true;
                    f.Press("btnOK");
                },
                Dialogs.Answer(DialogResult.Yes, text => Assert.Contains("karel.dvorak@gama.cz", text))))
                Host.ExplorerRibbon.Click("ribtnSyncSelItem");
            Assert.Equal("102,10", Rows("select PersonID from _emails").Single()["PersonID"]);
            // The agreed address must now be stored exactly once for person 102.
            Assert.Single(Rows("select * from \"26567375,10\" where \"26567379,10\" = 'karel.dvorak@gama.cz' and ic_a = 102"));
        }

        [Fact]
        public void FindingByEmailTakesTheOnlyMatchAndReleasesTheConnection()
        {
            // Each filter address has one match in the sample data; each finder returns true and
            // sets the ID of that match.
            using (SelectOrg org = new SelectOrg { FilterEmail = "info@beta.cz" })
            using (SelectPerson person = new SelectPerson { FilterEmail = "jan.novak@alfa.cz" })
            {
                Assert.True(org.FindOrgByEmail());
                Assert.Equal("202,10", org.SelectedOrgID);
                Assert.True(person.FindPersonByEmail());
                Assert.Equal("101,10", person.SelectedOsobaID);
            }
            // Once both forms are disposed, the add-in reports no open QI connection.
            Assert.False(Plugin.QIConnected);
        }

        [Fact]
        public void SelectActionFindsALiteralPercentAndShowsStateAndDescription()
        {
            using (SelectAction form = new SelectAction())
            using (new Dialogs(f =>
            {
                // A single listed row shows that "%" is matched as a plain character: only the
                // action whose name contains it is listed, and its second column holds the state.
                form.textBoxFilterNazev.Text = "%";
                f.Press("btnLoadQI");
                ListView list = f.Ctl<ListView>("lvActionList");
                Assert.Equal("Sleva 10% na servis", list.Items.Cast<ListViewItem>().Single().Text);
                Assert.Equal("Zahájeno", list.Items[0].SubItems[1].Text);
                form.textBoxFilterNazev.Text = "Školení";
                f.Press("btnLoadQI");
                list.Items[0].Selected = true;
                // Selecting the row fills the description box; the test checks only a substring of
                // it.
                Assert.Contains("kolení pro 12", f.Ctl<RichTextBox>("richTextBoxPopisAkce").Text);
                f.Close();
            }))
                form.ShowDialog();
        }
    }
}
