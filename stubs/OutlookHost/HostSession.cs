// Stand-in for the Outlook host program: what Outlook does for the add-in, without any window.
// It loads the store and the add-in, asks for the ribbons, keeps the explorer selection and the
// open inspectors, and calls the ribbon callbacks by name. Program.cs puts windows around it;
// tests drive it directly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    /// <summary>An opened item: its Inspector object and the ribbon of its type (null when the add-in has none).</summary>
    public sealed class HostInspector
    {
        internal HostInspector(HostSession session, object item, string ribbonType) { Session = session; Item = item; RibbonType = ribbonType; Inspector = new Inspector(item); }
        public HostSession Session { get; }
        public Inspector Inspector { get; }
        public object Item { get; }
        public string RibbonType { get; }
        public bool IsCompose { get { return RibbonType == HostSession.MailCompose; } }
        public HostRibbon Ribbon { get; internal set; }
        /// <summary>The window comes to the front: application.ActiveInspector() is this one.</summary>
        public void Activate() { Session.ActivateWindow(Inspector); }
        public void Close() { Session.CloseInspector(this); }
    }

    public sealed class HostSession
    {
        public const string ExplorerType = "Microsoft.Outlook.Explorer", MailRead = "Microsoft.Outlook.Mail.Read", MailCompose = "Microsoft.Outlook.Mail.Compose",
            AppointmentType = "Microsoft.Outlook.Appointment", ContactType = "Microsoft.Outlook.Contact", TaskType = "Microsoft.Outlook.Task";

        private readonly Dictionary<string, string> customUI = new Dictionary<string, string>();
        private readonly List<HostInspector> inspectors = new List<HostInspector>();
        private readonly HostRibbonUI ribbonUI;

        /// <summary>
        /// Loads the store, creates the explorer on the Inbox, starts the add-in and builds the
        /// explorer ribbon. onCallbackError gets every exception a callback throws (name, exception);
        /// without it the exception is thrown on.
        /// </summary>
        public HostSession(string storeFile, Action<string, System.Exception> onCallbackError = null)
        {
            OnCallbackError = onCallbackError;
            Application = new Application(storeFile);
            Explorer = new Explorer { CurrentFolder = Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderInbox) };
            Application.Explorer = Explorer;
            AddIn = new QIOutlookAddIn.ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), null);
            AddIn.Load(Application);
            RibbonExtensibility = (IRibbonExtensibility)AddIn.RequestService(typeof(IRibbonExtensibility).GUID);
            ribbonUI = new HostRibbonUI(this);
            ExplorerRibbon = CreateRibbon(ExplorerType, Explorer);
        }

        public Application Application { get; }
        public Explorer Explorer { get; }
        public QIOutlookAddIn.ThisAddIn AddIn { get; }
        /// <summary>The add-in's ribbon object (QIOutlookAddIn.Ribbon), asked for once.</summary>
        public IRibbonExtensibility RibbonExtensibility { get; }
        public IRibbonUI RibbonUI { get { return ribbonUI; } }
        public HostRibbon ExplorerRibbon { get; }
        public IReadOnlyList<HostInspector> Inspectors { get { return inspectors; } }
        public Action<string, System.Exception> OnCallbackError { get; set; }
        /// <summary>The Explorer, or the Inspector in front.</summary>
        public object ActiveWindow { get { return (object)Application.Inspector ?? Explorer; } }
        internal IEnumerable<HostRibbon> Ribbons { get { return new[] { ExplorerRibbon }.Concat(inspectors.Select(i => i.Ribbon)).Where(r => r != null).ToList(); } }

        /// <summary>GetCustomUI for a ribbon type, asked once per type (null: no custom UI).</summary>
        public string GetRibbonXml(string ribbonType)
        {
            if (!customUI.TryGetValue(ribbonType, out string xml))
                customUI[ribbonType] = xml = RibbonExtensibility?.GetCustomUI(ribbonType);
            return xml;
        }

        private HostRibbon CreateRibbon(string ribbonType, object context)
        {
            bool first = !customUI.ContainsKey(ribbonType);
            string xml = GetRibbonXml(ribbonType);
            if (string.IsNullOrEmpty(xml)) return null;
            HostRibbon r = new HostRibbon(this, ribbonType, xml, context);
            if (first && r.OnLoad != null) TryCall(r.OnLoad, new object[] { ribbonUI });
            r.Refresh();
            return r;
        }

        /// <summary>Calls a ribbon callback by name (the method with as many parameters); exceptions go through.</summary>
        public object Invoke(string callbackName, params object[] args)
        {
            Type t = RibbonExtensibility.GetType();
            MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(x => x.Name == callbackName).OrderBy(x => x.GetParameters().Length == args.Length ? 0 : 1).FirstOrDefault()
                ?? throw new MissingMethodException(t.FullName, callbackName);
            ParameterInfo[] ps = m.GetParameters();
            object[] call = ps.Length == args.Length ? args : args.Take(ps.Length).ToArray();
            try
            {
                object r = m.Invoke(RibbonExtensibility, call);
                if (call != args) Array.Copy(call, args, call.Length);
                return r;
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Invoke, with an exception handed to OnCallbackError (then null is returned).</summary>
        internal object TryCall(string callbackName, object[] args)
        {
            try { return Invoke(callbackName, args); }
            catch (System.Exception ex) when (OnCallbackError != null) { OnCallbackError(callbackName, ex); return null; }
        }

        /// <summary>A window comes to the front; its ribbon is asked again when it was not in front.</summary>
        public void ActivateWindow(object window)
        {
            bool changed = ActiveWindow != window;
            Application.Inspector = window as Inspector;
            HostRibbon r = Ribbons.FirstOrDefault(x => x.Context == window);
            if (r != null && (r.Dirty || changed)) r.Refresh();
        }
        public void ActivateExplorer() { ActivateWindow(Explorer); }

        /// <summary>The user picks a folder: no selection in it yet.</summary>
        public void SelectFolder(MAPIFolder folder)
        {
            ActivateExplorer();
            Explorer.CurrentFolder = folder;
            Explorer.Selection = new Selection(new object[0]);
            Explorer.RaiseFolderSwitch();
            ExplorerRibbon?.Refresh();
        }

        /// <summary>The user selects items of the current folder.</summary>
        public void Select(params object[] items)
        {
            ActivateExplorer();
            Explorer.Selection = new Selection(items);
            Explorer.RaiseSelectionChange();
        }

        /// <summary>A folder by name (first found) or by path below the stores ("Calendar/Projekty").</summary>
        public MAPIFolder FindFolder(string nameOrPath)
        {
            IEnumerable<MAPIFolder> level = Application.Session.Folders.Cast<MAPIFolder>();
            string[] parts = nameOrPath.Split('/', '\\');
            if (parts.Length == 1) return AllFolders().FirstOrDefault(f => f.Name == nameOrPath);
            MAPIFolder found = null;
            foreach (string p in parts)
            {
                found = level.FirstOrDefault(f => f.Name == p) ?? level.SelectMany(f => f.Folders.Cast<MAPIFolder>()).FirstOrDefault(f => f.Name == p);
                if (found == null) return null;
                level = found.Folders.Cast<MAPIFolder>();
            }
            return found;
        }

        public IEnumerable<MAPIFolder> AllFolders()
        {
            Stack<MAPIFolder> todo = new Stack<MAPIFolder>(Application.Session.Folders.Cast<MAPIFolder>().Reverse());
            while (todo.Count > 0)
            {
                MAPIFolder f = todo.Pop();
                yield return f;
                foreach (MAPIFolder c in f.Folders.Cast<MAPIFolder>().Reverse()) todo.Push(c);
            }
        }

        /// <summary>The ribbon type Outlook gives an inspector of this item.</summary>
        public string RibbonTypeOf(object item)
        {
            if (item is MailItem m)
            {
                MAPIFolder f = m.Parent as MAPIFolder;
                return f == null || f == Application.Session.GetDefaultFolder(OlDefaultFolders.olFolderDrafts) ? MailCompose : MailRead;
            }
            return item is AppointmentItem ? AppointmentType : item is ContactItem ? ContactType : item is TaskItem ? TaskType : "Microsoft.Outlook.Note";
        }

        /// <summary>Opens an inspector on the item; it is active at once.</summary>
        public HostInspector OpenItem(object item)
        {
            HostInspector i = new HostInspector(this, item, RibbonTypeOf(item));
            inspectors.Add(i);
            Application.Inspector = i.Inspector;
            i.Ribbon = CreateRibbon(i.RibbonType, i.Inspector);
            return i;
        }

        /// <summary>A new mail (Application.CreateItem) in a compose inspector.</summary>
        public HostInspector NewMail() { return OpenItem(Application.CreateItem(OlItemType.olMailItem)); }

        public void CloseInspector(HostInspector i)
        {
            inspectors.Remove(i);
            if (Application.Inspector == i.Inspector) ActivateExplorer();
        }

        /// <summary>The explorer closes: inspectors close, the add-in shuts down, the store is written.</summary>
        public void Close()
        {
            foreach (HostInspector i in inspectors.ToList()) CloseInspector(i);
            AddIn.Unload();
            Application.SaveStore();
        }
    }
}
