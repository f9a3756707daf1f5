// Stand-in for the Outlook host program: the start (mono OutlookHost.exe [store.xml]) and the
// explorer window: folder tree, item list, the add-in's explorer ribbon, new mail and refresh.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string store = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-store.xml");
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.ThreadException += (s, e) => ShowError("Error", e.Exception);
            HostSession session;
            if (!File.Exists(EConnectProxy.TEConnect.DatabaseFile))
                EConnectProxy.TEConnect.Seed(EConnectProxy.TEConnect.DatabaseFile);
            try { session = new HostSession(store, ShowError); }
            catch (System.Exception ex) { ShowError("Start-up", ex); return 1; }
            System.Windows.Forms.Application.Run(new ExplorerForm(session));
            return 0;
        }

        /// <summary>A callback's exception, with its full text; the host goes on.</summary>
        public static void ShowError(string where, System.Exception ex)
        {
            using (Form f = new Form { Text = "Outlook host - " + where, Width = 720, Height = 420, StartPosition = FormStartPosition.CenterScreen, MinimizeBox = false, MaximizeBox = false })
            {
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                f.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = where + ":\r\n" + ex.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n") });
                f.Controls.Add(new Label { Text = ex.GetType().Name + ": " + ex.Message, Dock = DockStyle.Top, Height = 40, ForeColor = Color.DarkRed });
                f.Controls.Add(ok);
                f.AcceptButton = ok;
                f.ShowDialog();
            }
        }
    }

    public sealed class ExplorerForm : Form
    {
        private const string UserPropSchema = "http://schemas.microsoft.com/mapi/string/";
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, MultiSelect = true, FullRowSelect = true, HideSelection = false };
        private readonly List<InspectorForm> inspectors = new List<InspectorForm>();
        private bool filling;

        public ExplorerForm(HostSession session)
        {
            Session = session;
            Width = 1200; Height = 720;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, FixedPanel = FixedPanel.Panel1 };
            Load += (s, e) => split.SplitterDistance = 240;
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(list);
            Controls.Add(split);
            if (session.ExplorerRibbon != null)
            {
                Controls.Add(new RibbonStrip(session.ExplorerRibbon));
                session.ExplorerRibbon.Clicked += () => FillList(true);
            }
            ToolStrip home = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            home.Items.Add(new ToolStripLabel("Home") { Font = new Font(home.Font, FontStyle.Bold) });
            home.Items.Add(new ToolStripSeparator());
            home.Items.Add("New mail", null, (s, e) => Open(Session.NewMail()));
            home.Items.Add("Refresh", null, (s, e) => FillList(true));
            Controls.Add(home);

            foreach (MAPIFolder store in session.Application.Session.Folders)
                tree.Nodes.Add(FolderNode(store));
            tree.ExpandAll();
            tree.SelectedNode = FindNode(tree.Nodes, session.Explorer.CurrentFolder);
            tree.AfterSelect += (s, e) => { Session.SelectFolder((MAPIFolder)e.Node.Tag); FillList(false); };
            list.SelectedIndexChanged += (s, e) => { if (!filling) Session.Select(SelectedItems().ToArray()); };
            list.DoubleClick += (s, e) => { object item = SelectedItems().FirstOrDefault(); if (item != null) Open(Session.OpenItem(item)); };
            Activated += (s, e) => Session.ActivateExplorer();
            FormClosing += (s, e) => CloseSession();
            FillList(false);
        }

        public HostSession Session { get; }

        private static TreeNode FolderNode(MAPIFolder f)
        {
            TreeNode n = new TreeNode(f.Name) { Tag = f };
            foreach (MAPIFolder c in f.Folders) n.Nodes.Add(FolderNode(c));
            return n;
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, MAPIFolder f)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag == f) return n;
                TreeNode found = FindNode(n.Nodes, f);
                if (found != null) return found;
            }
            return null;
        }

        private IEnumerable<object> SelectedItems() { return list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag); }

        /// <summary>Reads the current folder's items again, with columns fitting the folder.</summary>
        public void FillList(bool keepSelection)
        {
            // The list is only re-read on Refresh, a folder change, a ribbon click or an inspector
            // save, whereas Outlook updates its list as soon as items change.
            MAPIFolder folder = Session.Explorer.CurrentFolder;
            HashSet<object> keep = new HashSet<object>(keepSelection ? SelectedItems() : new object[0]);
            string cls = folder?.DefaultMessageClass ?? "";
            List<KeyValuePair<string, Func<object, string>>> cols = new List<KeyValuePair<string, Func<object, string>>>();
            void Col(string header, Func<object, string> value) { cols.Add(new KeyValuePair<string, Func<object, string>>(header, value)); }
            // Columns come from a fixed set per default message class, plus user-property fields
            // of the view. Outlook shows whatever columns the view defines, for any field.
            if (cls.StartsWith("IPM.Appointment"))
            { Col("Subject", i => ((AppointmentItem)i).Subject); Col("Location", i => ((AppointmentItem)i).Location); Col("Start", i => InspectorForm.Date(((AppointmentItem)i).Start)); Col("End", i => InspectorForm.Date(((AppointmentItem)i).End)); }
            else if (cls.StartsWith("IPM.Contact"))
            { Col("Full name", i => ((ContactItem)i).FullName); Col("Company", i => ((ContactItem)i).CompanyName); Col("E-mail", i => ((ContactItem)i).Email1Address); }
            else if (cls.StartsWith("IPM.Task"))
            { Col("Subject", i => ((TaskItem)i).Subject); Col("Due date", i => InspectorForm.Date(((TaskItem)i).DueDate)); Col("Status", i => ((TaskItem)i).Status.ToString()); }
            else
            {
                Col("From", i => (i as MailItem)?.SenderName); Col("Subject", i => ((OutlookItem)i).Subject);
                Col("Received", i => i is MailItem m ? InspectorForm.Date(m.ReceivedTime.Year < 4501 ? m.ReceivedTime : m.SentOn) : "");
            }
            // user properties shown by the folder's view; outside mail folders also those the folder knows
            List<string> shown = new List<string>();
            if (folder?.CurrentView is TableView view)
                foreach (ViewField f in view.ViewFields)
                    if (f.ViewXMLSchemaName.StartsWith(UserPropSchema))
                    {
                        string name = f.ViewXMLSchemaName.Substring(f.ViewXMLSchemaName.LastIndexOf('/') + 1);
                        shown.Add(name);
                        Col(string.IsNullOrEmpty(f.ColumnFormat.Label) ? name : f.ColumnFormat.Label, i => UserValue(i, name));
                    }
            if (folder != null && cls != "IPM.Note")
                foreach (UserDefinedProperty p in folder.UserDefinedProperties)
                    if (!shown.Contains(p.Name)) { string name = p.Name; Col(name, i => UserValue(i, name)); }

            filling = true;
            list.BeginUpdate();
            try
            {
                list.Items.Clear();
                list.Columns.Clear();
                foreach (var c in cols) list.Columns.Add(c.Key, c.Key == "Subject" || c.Key == "Full name" ? 300 : 150);
                if (folder != null)
                    foreach (object item in folder.Items)
                    {
                        ListViewItem li = new ListViewItem(cols.Select(c => c.Value(item) ?? "").ToArray()) { Tag = item };
                        list.Items.Add(li);
                        li.Selected = keep.Contains(item);
                    }
            }
            finally { list.EndUpdate(); filling = false; }
            Text = (folder?.Name ?? "") + " - " + Session.Application.Session.Accounts.FirstOrDefault()?.SmtpAddress + " - Outlook (stand-in)";
            if (keepSelection && !SelectedItems().SequenceEqual(Session.Explorer.Selection.Cast<object>())) Session.Select(SelectedItems().ToArray());
        }

        private static string UserValue(object item, string name)
        {
            UserProperty p = ((OutlookItem)item).UserProperties.Find(name);
            object v = p?.Value;
            return v is bool b ? (b ? "Yes" : "No") : v is DateTime d ? InspectorForm.Date(d) : Convert.ToString(v);
        }

        private void Open(HostInspector inspector)
        {
            InspectorForm f = new InspectorForm(inspector, () => FillList(true));
            inspectors.Add(f);
            f.FormClosed += (s, e) => inspectors.Remove(f);
            f.Show();
        }

        private void CloseSession()
        {
            foreach (InspectorForm f in inspectors.ToList()) f.Close();
            try { Session.Close(); }
            catch (System.Exception ex) { Program.ShowError("Close", ex); }
        }
    }
}
