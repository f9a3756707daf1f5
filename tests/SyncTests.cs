/*
 * Runs the add-in's synchronization between Outlook folders and the QI database through ribbon
 * buttons and checks both sides: rows read back with Rows and items in the host's folders.
 * UseFolders runs before a sync so the plugin has calendar, contact and task folders with their
 * properties. SelectFromQI imports contacts through the pick form and queues further handlers
 * after it. Dialogs answers forms in the order they appear, so the number and order of Success
 * handlers must match the message boxes a test expects. Table and column names are written as the
 * database gives them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using OutlookHost;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class SyncTests : AddInTest
    {
        /// <summary>
        /// Rows with ic above 304, sorted by ic, so the tests can index the rows they expect.
        /// </summary>
        private const string Actions = "select * from \"8118112,10\" where ic > 304 order by ic";

        private string Str(string key) { return Plugin.rs.GetString(key); }

        /// <summary>
        /// Each get builds a new handler: the expected text is read once, and the handler checks
        /// the message against it before answering OK.
        /// </summary>
        private Action<Form> Success { get { string s = Str("strSyncSuccess"); return Dialogs.Answer(DialogResult.OK, t => Assert.Equal(s, t)); } }

        /// <summary>The sync folders chosen in the settings dialog, as it stores them.</summary>
        private void UseFolders()
        {
            // The folder IDs are set directly, and the folder properties the settings dialog would
            // define are created without any dialog shown.
            Plugin.konfSyncCalendarFolderID = Host.FindFolder("Calendar").EntryID;
            Plugin.konfSyncContactFolderID = Host.FindFolder("Contacts").EntryID;
            Plugin.konfSyncTaskFolderID = Host.FindFolder("Tasks").EntryID;
            Plugin.CreateCalendarProps(Plugin.konfSyncCalendarFolderID);
            Plugin.CreateContactsProps(Plugin.konfSyncContactFolderID);
            Plugin.CreateTasksProps(Plugin.konfSyncTaskFolderID);
        }

        /// <summary>The only contact of that name in the contacts folder (fails on a copy).</summary>
        private ContactItem Contact(string fullName)
        {
            // Single fails when the name appears zero times or more than once, which catches a
            // sync that made a copy.
            return Host.FindFolder("Contacts").Items.Cast<ContactItem>().Single(c => c.FullName == fullName);
        }

        private static string QIID(object item)
        {
            // dynamic lets one helper read contacts, appointments and tasks; a missing property
            // gives null through ?., and the value is cast to string.
            return (string)((dynamic)item).UserProperties.Find(QIPlugin.QIIDProp)?.Value;
        }

        /// <summary>"Select contact from QI": search by name, tick every row found, OK.</summary>
        private void SelectFromQI(string name, params Action<Form>[] then)
        {
            Host.Select(Item("Inbox", "Nabídka serverů"));
            Action<Form> pick = f =>
            {
                Assert.IsType<SendContactToOutlook>(f);
                // Search by name is turned on and the contact-info option off before loading.
                f.Ctl<CheckBox>("checkBoxNazev").Checked = true;
                f.Ctl<CheckBox>("cbContactInfo").Checked = false;
                ((SendContactToOutlook)f).textBoxFilterValue.Text = name;
                f.Press("btnLoadQI");
                foreach (ListViewItem i in f.Ctl<ListView>("lvEmailList").Items)
                    i.Checked = true;
                f.Press("btnOK");
            };
            // The pick handler goes first, followed by whatever the test expects after it, such as
            // a duplicate form and the success message.
            using (new Dialogs(new[] { pick }.Concat(then).ToArray()))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSelContactFromQI"));
        }

        [Fact]
        public void ChosenQIContactsAreCreatedAndContactSyncUpdatesAChangedOne()
        {
            UseFolders();
            // The filter matches two QI contacts, all rows are ticked, and one success message
            // follows.
            SelectFromQI("ák", Success);

            Assert.Equal(2, Rows("select * from \"7769646,10\"").Count);
            // Four contacts after importing two.
            Assert.Equal(4, Host.FindFolder("Contacts").Items.Count);
            ContactItem jan = Contact("Jan Novák");
            // The contact's link is the QI key as text, here 101,10.
            Assert.Equal("101,10", QIID(jan));
            Assert.Equal("Ing.", jan.Title);
            Assert.Equal("Alfa s.r.o.", jan.CompanyName);
            Assert.Equal("obchodní ředitel", jan.JobTitle);
            Assert.Equal("jan.novak@alfa.cz", jan.Email1Address);
            Assert.Equal("+420 603 123 456", jan.MobileTelephoneNumber);
            Assert.Equal("Brno", jan.HomeAddressCity);
            Assert.Equal("karel.dvorak@gama.cz", Contact("Karel Dvořák").Email1Address);

            // The job title and mobile number change in the database only; the contact sync must
            // carry them into the existing item without adding another.
            Rows("update \"12498942,10\" set \"12499814,10\" = 'jednatel', \"12499372,10\" = '+420 603 999 000' where ic_b = 101");
            using (new Dialogs(Success))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSynchronizeContact"));

            Assert.Equal(4, Host.FindFolder("Contacts").Items.Count);
            jan = Contact("Jan Novák");
            Assert.Equal("jednatel", jan.JobTitle);
            Assert.Equal("+420 603 999 000", jan.MobileTelephoneNumber);
        }

        [Fact]
        public void QIContactWithTheEmailOfAnUnlinkedContactUpdatesTheChosenOne()
        {
            UseFolders();
            // The single match shares an email with a contact that has no QI link, so a duplicate
            // form appears before the success message.
            SelectFromQI("Svobod", f =>
            {
                DuplicityForm d = Assert.IsType<DuplicityForm>(f);
                Assert.False(Host.ExplorerRibbon["ribtnSynchronizeContact"].Enabled); // a sync runs
                ListView list = d.Ctl<ListView>("contactList");
                Assert.Equal("Petra Svobodová", list.Items.Cast<ListViewItem>().Single().Text);
                list.Items[0].Selected = true;
                // With a row selected, update-selected is the checked choice, and the changes box
                // lists the incoming job title.
                Assert.True(d.Ctl<RadioButton>("rbUpdateSelected").Checked);
                Assert.Contains("Funkce: \túčetní", d.Ctl<RichTextBox>("contactChangesInfo").Text);
                d.Press("btnUpdate");
            }, Success);

            // Still two contacts: the existing one was updated and linked, not copied.
            Assert.Equal(2, Host.FindFolder("Contacts").Items.Count);
            ContactItem petra = Contact("Petra Svobodová");
            Assert.Equal("102,10", QIID(petra));
            Assert.Equal("Beta a.s.", petra.CompanyName);
            Assert.Equal("účetní", petra.JobTitle);
            Assert.Equal("Ph.D.", petra.Suffix);
            Assert.Equal("+420 596 000 222", petra.BusinessTelephoneNumber);

            // linked now: the next sync asks nothing and makes no copy
            using (new Dialogs(Success))
                Host.ExplorerRibbon.Click("ribtnSynchronizeContact");
            // A second sync neither asks nor copies, and the button is enabled again once it ends.
            Assert.Equal(2, Host.FindFolder("Contacts").Items.Count);
            Assert.True(Host.ExplorerRibbon["ribtnSynchronizeContact"].Enabled);
        }

        /// <summary>Selects the items and presses "include to sync"; the toggle then shows them included.</summary>
        private void Include(string folder, params string[] subjects)
        {
            // The folder is shown first so the explorer's selection and ribbon state belong to it.
            Host.SelectFolder(Host.FindFolder(folder));
            Host.Select(subjects.Select(s => Item(folder, s)).ToArray());
            // Checking Pressed before and after the click shows the toggle reflects the selected
            // items' state.
            Assert.False(Host.ExplorerRibbon["ribtnIncludeToSync"].Pressed);
            Assert.True(Host.ExplorerRibbon.Click("ribtnIncludeToSync"));
            Assert.True(Host.ExplorerRibbon["ribtnIncludeToSync"].Pressed);
        }

        [Fact]
        public void IncludedAppointmentsAndTaskBecomeActionsAndAMovedAppointmentUpdatesItsAction()
        {
            UseFolders();
            Include("Calendar", "Schůzka Beta – projekt", "Vánoční večírek");
            Include("Tasks", "Objednat servery od ALFA");
            // Two success boxes, one per sync, answered in order.
            using (new Dialogs(Success, Success))
            {
                Assert.True(Host.ExplorerRibbon.Click("ribtnSynchronizeCalendar"));
                Assert.True(Host.ExplorerRibbon.Click("ribtnSynchronizeTask"));
            }

            var rows = Rows(Actions);
            // The three new rows come back in ic order and carry the item subjects, appointments
            // before the task.
            Assert.Equal(new[] { "Schůzka Beta – projekt", "Vánoční večírek", "Objednat servery od ALFA" }, rows.Select(r => (string)r["8118124,10"]));
            Assert.Equal("2026-12-10 10:00:00", rows[0]["8118127,10"]);
            Assert.Equal("2026-12-10 11:30:00", rows[0]["8118126,10"]);
            Assert.Equal("2026-11-25 00:00:00", rows[2]["8118127,10"]);
            Assert.Equal("2026-11-30 00:00:00", rows[2]["8118126,10"]);
            Assert.Equal(2L, rows[2]["8118130,10"]);
            Assert.Equal("2026-11-29 00:00:00", rows[2]["8118128,10"]);
            AppointmentItem meeting = (AppointmentItem)Item("Calendar", "Schůzka Beta – projekt");
            // The appointment's QI ID is its row's ic with ,10 appended, which is how the later
            // sync reaches the same row.
            Assert.Equal(rows[0]["ic"] + ",10", QIID(meeting));

            // Moving and saving the meeting, then syncing again, must update the same row: still
            // three rows, same ic, new values.
            meeting.Start = new DateTime(2026, 12, 11, 9, 0, 0);
            meeting.End = new DateTime(2026, 12, 11, 10, 0, 0);
            meeting.Save();
            using (new Dialogs(Success))
                Host.ExplorerRibbon.Click("ribtnSynchronizeCalendar");

            var after = Rows(Actions);
            Assert.Equal(3, after.Count);
            Assert.Equal(rows[0]["ic"], after[0]["ic"]);
            Assert.Equal("2026-12-11 09:00:00", after[0]["8118127,10"]);
            Assert.Equal("2026-12-11 10:00:00", after[0]["8118126,10"]);
        }

        [Fact]
        public void SendingAnAppointmentNotIncludedAsksToIncludeItAndNoSendsNothing()
        {
            // The appointment is opened without being included in sync, so its toggle starts
            // unpressed.
            AppointmentItem party = (AppointmentItem)Item("Calendar", "Vánoční večírek");
            HostInspector window = Host.OpenItem(party);
            Assert.False(window.Ribbon["toggleButtonSynchronize"].Pressed);
            string question = string.Format(Str("strItemNotSync_TurnOn"), party.Subject);
            // Answering No to the question built from the subject must send nothing: no new rows,
            // no QI ID, toggle still off.
            using (new Dialogs(Dialogs.Answer(DialogResult.No, t => Assert.Equal(question, t))))
                Assert.True(window.Ribbon.Click("btnSyncSelItem"));
            Assert.Empty(Rows(Actions));
            Assert.Null(QIID(party));
            Assert.False(window.Ribbon["toggleButtonSynchronize"].Pressed);
        }

        [Fact]
        public void TheProgressBoxGrowsForALongerMessageAndANewOperationStartsNotCancelled()
        {
            // The progress box is built directly, with no sync running.
            using (InfoBox box = new InfoBox(Str("strSynchronizing")))
            {
                int height = box.ClientSize.Height;
                // Four lines in place of one must enlarge the client area.
                box.Message = "Calendar\nContacts\nTasks\nInbox";
                Assert.True(box.ClientSize.Height > height, "the longer message is clipped");
                box.ShowCancelButton = true;
                // After ShowCancelButton the box has one button, and clicking it sets Cancelled.
                box.Controls.OfType<Button>().Single().PerformClick();
                Assert.True(box.Cancelled);
                box.Close(); // the title bar's close hides the box for the next operation
                Assert.False(box.IsDisposed);
                // A new message starts a new operation, which clears Cancelled.
                box.Message = Str("strSynchronizing");
                Assert.False(box.Cancelled);
            }
        }

        [Fact]
        public void SyncWithoutAChosenFolderWarnsAndSendsNothing()
        {
            // UseFolders is not called, so no sync folder is configured.
            Host.SelectFolder(Host.FindFolder("Calendar"));
            Host.Select(Item("Calendar", "Vánoční večírek"));
            Host.ExplorerRibbon.Click("ribtnIncludeToSync");
            string warning = Str("strSettingsEmpty2");
            // The sync shows only the empty-settings warning, so one handler is enough; no rows
            // appear and the button is enabled again afterwards.
            using (new Dialogs(Dialogs.Answer(DialogResult.OK, t => Assert.Equal(warning, t))))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSynchronizeCalendar"));
            Assert.Empty(Rows(Actions));
            Assert.True(Host.ExplorerRibbon["ribtnSynchronizeCalendar"].Enabled);
        }
    }
}
