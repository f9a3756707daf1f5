// Stand-in for the Outlook host program: the inspector window of one opened item, with the ribbon
// of its type on top and the item's fields below (editable for a new mail and an appointment).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public sealed class InspectorForm : Form
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm";
        private readonly List<Tuple<TextBox, Func<string>, Action<string>>> fields = new List<Tuple<TextBox, Func<string>, Action<string>>>();
        private readonly TableLayoutPanel grid = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(6) };
        private readonly Action changed;

        /// <param name="changed">Called after a save or a ribbon click (the explorer re-reads its list).</param>
        public InspectorForm(HostInspector inspector, Action changed)
        {
            Inspector = inspector;
            this.changed = changed;
            Width = 760; Height = 560;
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            object item = inspector.Item;
            // Contact and task fields stay read-only and get no Save button here, unlike Outlook,
            // where those items can be edited and saved too.
            bool canSave = inspector.IsCompose || item is AppointmentItem;
            TextBox body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both };
            if (item is MailItem m && inspector.IsCompose)
            {
                Text = "Untitled - Message";
                Field("To", () => string.Join("; ", m.Recipients.Cast<Recipient>().Select(r => r.Address)), v => SetRecipients(m, v));
                Field("Subject", () => m.Subject, v => m.Subject = v);
                Bind(body, () => m.Body, v => m.Body = v);
            }
            else if (item is MailItem r)
            {
                bool received = r.ReceivedTime.Year < 4501;
                Text = r.Subject + " - Message";
                Field("From", () => r.SenderName + " <" + r.SenderEmailAddress + ">", null);
                Field("To", () => r.To, null);
                Field("CC", () => r.CC, null);
                Field("Subject", () => r.Subject, null);
                Field(received ? "Received" : "Sent", () => Date(received ? r.ReceivedTime : r.SentOn), null);
                Field("Attachments", () => string.Join("; ", r.Attachments.Cast<Attachment>().Select(a => a.FileName + " (" + a.Size + " B)")), null);
                // Outlook renders an HTML body; here, when the plain Body is empty, the HTML tags
                // are only stripped with a regex and the text is shown read-only.
                Bind(body, () => r.Body != "" || r.BodyFormat != OlBodyFormat.olFormatHTML ? r.Body : Regex.Replace(r.HTMLBody, "<[^>]*>", " "), null);
            }
            else if (item is AppointmentItem a)
            {
                Text = a.Subject + " - Appointment";
                Field("Subject", () => a.Subject, v => a.Subject = v);
                Field("Location", () => a.Location, v => a.Location = v);
                Field("Start", () => Date(a.Start), v => a.Start = ParseDate(v));
                Field("End", () => Date(a.End), v => a.End = ParseDate(v));
                Bind(body, () => a.Body, v => a.Body = v);
            }
            else if (item is ContactItem c)
            {
                Text = c.FullName + " - Contact";
                Field("Full name", () => c.FullName, null);
                Field("Company", () => c.CompanyName, null);
                Field("Job title", () => c.JobTitle, null);
                Field("E-mail", () => c.Email1Address, null);
                Field("Business phone", () => c.BusinessTelephoneNumber, null);
                Field("Mobile phone", () => c.MobileTelephoneNumber, null);
                Bind(body, () => c.Body, null);
            }
            else if (item is TaskItem t)
            {
                Text = t.Subject + " - Task";
                Field("Subject", () => t.Subject, null);
                Field("Start date", () => Date(t.StartDate), null);
                Field("Due date", () => Date(t.DueDate), null);
                Field("Status", () => t.Status.ToString(), null);
                Bind(body, () => t.Body, null);
            }
            Controls.Add(body);
            Controls.Add(grid);
            if (canSave)
            {
                Button save = new Button { Text = "Save", AutoSize = true };
                save.Click += (s, e) => Save();
                FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
                bar.Controls.Add(save);
                Controls.Add(bar);
            }
            if (inspector.Ribbon != null)
            {
                Controls.Add(new RibbonStrip(inspector.Ribbon));
                inspector.Ribbon.Clicking += Flush;
                inspector.Ribbon.Clicked += () => { Reload(); changed?.Invoke(); };
            }
            Reload();
            Shown += (s, e) => { body.SelectionStart = 0; body.SelectionLength = 0; };
            KeyPreview = true;
            // Escape closes at once without asking about unsaved changes, whereas Outlook asks
            // whether to save a changed item.
            KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };
            Activated += (s, e) => Inspector.Activate();
            FormClosed += (s, e) => Inspector.Close();
        }

        public HostInspector Inspector { get; }

        private void Field(string label, Func<string> get, Action<string> set)
        {
            grid.Controls.Add(new Label { Text = label + ":", AutoSize = true, Anchor = AnchorStyles.Left });
            TextBox box = new TextBox { Dock = DockStyle.Fill };
            grid.Controls.Add(box);
            Bind(box, get, set);
        }

        private void Bind(TextBox box, Func<string> get, Action<string> set)
        {
            box.ReadOnly = set == null;
            fields.Add(Tuple.Create(box, get, set));
        }

        /// <summary>Shows the item's values again (the add-in may have changed them).</summary>
        public void Reload() { foreach (var f in fields) f.Item1.Text = (f.Item2() ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"); }

        /// <summary>Hands what was typed to the item, as Outlook's item reflects its open window.</summary>
        public void Flush() { foreach (var f in fields.Where(f => f.Item3 != null && f.Item1.Text != (f.Item2() ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"))) f.Item3(f.Item1.Text); }

        private void Save()
        {
            try
            {
                Flush();
                ((OutlookItem)Inspector.Item).Save();
                Reload();
                changed?.Invoke();
            }
            catch (System.Exception ex) { Program.ShowError("Save", ex); }
        }

        private static void SetRecipients(MailItem m, string text)
        {
            while (m.Recipients.Count > 0) m.Recipients.Remove(1);
            foreach (string a in text.Split(';', ',').Select(s => s.Trim()).Where(s => s != ""))
                m.Recipients.Add(a);
        }

        /// <summary>
        /// Outlook shows "None" for the empty date 4501-01-01; this stub shows an empty string
        /// instead.
        /// </summary>
        internal static string Date(DateTime d) { return d.Year >= 4501 || d == DateTime.MinValue ? "" : d.ToString(DateFormat, CultureInfo.InvariantCulture); }

        private static DateTime ParseDate(string s)
        {
            return DateTime.TryParseExact(s.Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : DateTime.Parse(s, CultureInfo.CurrentCulture);
        }
    }
}
