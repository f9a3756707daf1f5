/*
 * Drives the explorer ribbon's mail-flag buttons in the test Outlook host and checks two things:
 * the add-in's yes/no user property on mails, and the QI column of the Inbox view. Flagged reads
 * that property. The sync test seeds one stored row and one stale flag, then expects the sync to
 * leave only the stored mail flagged.
 */
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class FlagTests : AddInTest
    {
        /// <summary>
        /// A mail counts as flagged only if the property exists and its value equals boolean true;
        /// a missing property or a false value reads as not flagged.
        /// </summary>
        private static bool Flagged(MailItem mail)
        {
            UserProperty p = mail.UserProperties.Find(QIPlugin.EmailIsInQIProp);
            return p != null && true.Equals(p.Value);
        }

        [Fact]
        public void SyncMailFlagsLeavesExactlyTheStoredMailsFlagged()
        {
            MailItem stored = (MailItem)Item("Inbox", "Nabídka serverů"), other = (MailItem)Item("Inbox", "Faktura 2026-117");
            // The stored row is keyed by a MAPI string property of the mail, read through
            // PropertyAccessor, which is how the sync can match the row back to this mail.
            Rows("insert into _emails (ic, u, IdentZpravy) values (900, 10, @p0)", (string)stored.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x1035001E"));
            // A stale flag on a mail with no stored row, so the test also proves the sync clears
            // flags and does not only set them.
            other.UserProperties.Add(QIPlugin.EmailIsInQIProp, OlUserPropertyType.olYesNo).Value = true;
            other.Save();
            Assert.True(Host.ExplorerRibbon.Click("ribtnSyncMailFlags"));
            Assert.True(Flagged(stored));
            Assert.False(Flagged(other));
            // Assert.Single with a predicate fails unless exactly one Inbox mail passes Flagged.
            Assert.Single(Host.FindFolder("Inbox").Items.Cast<MailItem>(), Flagged);
        }

        [Fact]
        public void ShowQIColumnToggleAddsAndRemovesTheColumn()
        {
            ViewFields fields = ((TableView)Host.FindFolder("Inbox").CurrentView).ViewFields;
            Assert.False(Host.ExplorerRibbon["ribtnShowMailFlagColumn"].Pressed);
            Assert.True(Host.ExplorerRibbon.Click("ribtnShowMailFlagColumn"));
            Assert.True(Host.ExplorerRibbon["ribtnShowMailFlagColumn"].Pressed);
            // Outlook collections are indexed from 1, so index Count is the last column, the one
            // the toggle added.
            Assert.Equal("QI", fields[fields.Count].ColumnFormat.Label);
            Assert.True(Host.ExplorerRibbon.Click("ribtnShowMailFlagColumn"));
            Assert.False(Host.ExplorerRibbon["ribtnShowMailFlagColumn"].Pressed);
            // Zero columns after the second press shows the toggle removed the column it added and
            // the view held no others.
            Assert.Equal(0, fields.Count);
        }
    }
}
