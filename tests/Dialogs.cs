using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace QIOutlookAddIn.Tests
{
    /// <summary>
    /// Answers the modal windows the code under test opens, in order: each step gets the next new
    /// visible form (inside its ShowDialog loop). A window with no step left is closed with Cancel
    /// and reported, so a test fails instead of hanging.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> steps;
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Unexpected = new List<string>();
        public Exception Error;

        public Dialogs(params Action<Form>[] steps)
        {
            this.steps = new Queue<Action<Form>>(steps);
            timer.Tick += Tick;
            timer.Start();
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form f in new List<Form>(Forms()))
            {
                if (!f.Visible || !f.Modal || seen.Contains(f))
                    continue;
                seen.Add(f);
                Action<Form> step = steps.Count > 0 ? steps.Dequeue() : null;
                // Run from the form's own message loop, so that the timer goes on answering the
                // dialogs the step opens.
                f.BeginInvoke((System.Action)(() => Run(f, step)));
                return;
            }
        }

        private void Run(Form f, Action<Form> step)
        {
            if (step == null)
            {
                Unexpected.Add(f.GetType().Name + ": " + Text(f));
                f.DialogResult = DialogResult.Cancel;
                return;
            }
            try { step(f); }
            catch (Exception ex) { Error = Error ?? ex; }
            // After a failure every dialog still open is closed, so the test ends and reports it.
            if (Error != null || Unexpected.Count > 0)
                foreach (Form open in new List<Form>(Forms()))
                    if (open.Modal && !open.IsDisposed)
                        open.DialogResult = DialogResult.Cancel;
        }

        private static IEnumerable<Form> Forms()
        {
            foreach (Form f in System.Windows.Forms.Application.OpenForms)
                yield return f;
        }

        /// <summary>The message of a message box (Mono draws it, so it sits in a field), else the title.</summary>
        public static string Text(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return fi != null ? (string)fi.GetValue(f) : f.Text;
        }

        /// <summary>A step that answers a message box (or closes any form) with the given result.</summary>
        public static Action<Form> Answer(DialogResult result, Action<string> check = null)
        {
            return f => { check?.Invoke(Text(f)); f.DialogResult = result; };
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (Error != null)
                throw new Exception("A dialog step failed", Error);
            if (Unexpected.Count > 0)
                throw new Exception("Unexpected dialogs: " + string.Join(" | ", Unexpected));
            if (steps.Count > 0)
                throw new Exception(steps.Count + " expected dialog(s) never opened");
        }
    }
}
