/*
 * Drives the settings dialog from the explorer ribbon and checks what its OK, Cancel and
 * test-connection buttons leave in the plugin and in saved settings. OpenSettings queues one
 * handler per form or message box, in the order they appear. The helpers reach the tree view's
 * protected event methods by reflection to stand in for mouse and keyboard input. Saving is
 * checked through Settings.Default after Reload and through a freshly built QIPlugin, so values
 * must survive a restart and not merely sit in memory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QIOutlookAddIn.Properties;
using Xunit;

namespace QIOutlookAddIn.Tests
{
    public class SettingsTests : AddInTest
    {
        /// <summary>The ribbon's Settings button; the steps answer PluginSettings and what it opens.</summary>
        private void OpenSettings(params Action<Form>[] steps)
        {
            using (new Dialogs(steps))
                Assert.True(Host.ExplorerRibbon.Click("ribtnSettings"));
        }

        /// <summary>What the tree view does on a user's mouse click, double-click or key press.</summary>
        private static void Raise(Control c, string onEvent, EventArgs e)
        {
            // The method is looked up by name and by the exact runtime type of the argument, so
            // TreeNodeMouseClickEventArgs selects the matching overload; a wrong name yields null
            // and the Invoke call throws.
            c.GetType().GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>The sync folders tab comes to the front (a button on a hidden tab does not click).</summary>
        private static void SelectCalendar(Form f)
        {
            f.Ctl<TabControl>("tabControlKonfigurace").SelectedTab = f.Ctl<TabPage>("tabPageSyncFolders");
            f.Press("btnSelectCalendar");
        }

        private static void Click(TreeView tree, TreeNode node)
        {
            // SelectedNode is set before the click is raised, so handlers that read the selection
            // see this node.
            tree.SelectedNode = node;
            Raise(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        [Fact]
        public void OkSavesPortIntervalAndCalendarFolderForTheNextStart()
        {
            OpenSettings(
                f =>
                {
                    Assert.IsType<PluginSettings>(f);
                    f.Ctl<TextBox>("textBoxServerPort").Text = "6002";
                    // The interval goes through the NumericUpDown, so 45 must lie within that
                    // control's range.
                    f.Ctl<NumericUpDown>("numericUpDownSyncTimerInterval").Value = 45;
                    SelectCalendar(f);
                    // Choosing the folder puts its display name into the text box.
                    Assert.Equal("Calendar", f.Ctl<TextBox>("textBoxSelectedCalendar").Text);
                    f.Press("btnOK");
                    Assert.Equal(DialogResult.OK, f.DialogResult); // None: the closing was cancelled
                },
                f =>
                {
                    Assert.IsType<SelectFolder>(f);
                    TreeView tree = f.Ctl<TreeView>("treeViewCalendars");
                    // The first top-level node is the store, and the calendar is found by name
                    // among its children; Single fails on zero or several matches.
                    Click(tree, tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Calendar"));
                    f.Press("btnOK");
                },
                Dialogs.Answer(DialogResult.Yes, text => Assert.Contains("kalendář", text)));

            string calendarID = Host.FindFolder("Calendar").EntryID;
            // Reload discards in-memory values, so the next assert reads what was persisted.
            Settings.Default.Reload();
            Assert.Equal("6002", Settings.Default.QIServerPort);
            // A new QIPlugin on the same host reads the settings the way the next start would.
            QIPlugin restarted = new QIPlugin(Host.Application);
            Assert.Equal("6002", restarted.QIServerPort);
            Assert.Equal(45, restarted.SyncTimerInterval);
            Assert.Equal(calendarID, restarted.konfSyncCalendarFolderID);
            // The password was not edited in the dialog and must come through unchanged.
            Assert.Equal("tajne", restarted.QIUserPassword);
            // Saving with a chosen calendar also defines the sync and ID properties on that
            // folder.
            Assert.NotNull(Host.FindFolder("Calendar").UserDefinedProperties.Find(QIPlugin.QISyncProp));
            Assert.NotNull(Host.FindFolder("Calendar").UserDefinedProperties.Find(QIPlugin.QIIDProp));
        }

        [Fact]
        public void CancelKeepsTheOldValues()
        {
            OpenSettings(f =>
            {
                f.Ctl<TextBox>("textBoxServerPort").Text = "6002";
                f.Ctl<NumericUpDown>("numericUpDownSyncTimerInterval").Value = 45;
                f.Press("btnCancel");
            });
            // Both the live plugin and the persisted store keep the values held before the dialog
            // opened.
            Assert.Equal("6001", Plugin.QIServerPort);
            Assert.Equal(30, Plugin.SyncTimerInterval);
            Settings.Default.Reload();
            Assert.Equal("6001", Settings.Default.QIServerPort);
            Assert.Equal(30, Settings.Default.SyncTimerInterval);
        }

        [Fact]
        public void TestConnectionUsesTheTypedLoginAndTellsWhyItFails()
        {
            OpenSettings(
                f =>
                {
                    // The first test runs with the login as stored and must report success; the
                    // second runs after a wrong password is typed and must mention the password,
                    // which shows the typed value is the one used.
                    f.Press("btnTestConnection");
                    f.Ctl<TextBox>("textBoxUserPassword").Text = "spatne";
                    f.Press("btnTestConnection");
                    f.Press("btnCancel");
                },
                Dialogs.Answer(DialogResult.OK, text => Assert.Equal(Plugin.rs.GetString("strTestSuccess"), text)),
                Dialogs.Answer(DialogResult.OK, text => Assert.Contains("password", text)));
        }

        [Fact]
        public void SelectFolderDoesNotAcceptTheStoreNode()
        {
            OpenSettings(
                f => { SelectCalendar(f); f.Press("btnCancel"); },
                f =>
                {
                    TreeView tree = f.Ctl<TreeView>("treeViewCalendars");
                    // Nodes[0] is the store itself, not a folder, and OK must stay disabled for
                    // it.
                    Click(tree, tree.Nodes[0]);
                    Assert.False(f.Ctl<Button>("btnOK").Enabled);
                    // Double-click and Enter are the other ways to accept, and neither may close
                    // the form, so DialogResult stays None.
                    Raise(tree, "OnDoubleClick", EventArgs.Empty);
                    Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Return));
                    Assert.Equal(DialogResult.None, f.DialogResult);
                    f.Press("btnCancel");
                });
            // After Cancel no calendar folder is configured, which leaves an empty ID.
            Assert.Equal("", Plugin.konfSyncCalendarFolderID);
        }
    }
}
