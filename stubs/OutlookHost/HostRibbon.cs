// Stand-in for the Outlook host program: the custom ribbon of one window, built from the add-in's
// customUI XML. Its callbacks are called by name, as Office calls them, and asked again when the
// add-in invalidates the ribbon or after a click.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace OutlookHost
{
    /// <summary>A tab, group, button or toggleButton; also the IRibbonControl its callbacks get.</summary>
    public sealed class RibbonElement : IRibbonControl
    {
        internal RibbonElement(HostRibbon ribbon, XElement xml) { Ribbon = ribbon; Xml = xml; Visible = Attr("visible") != "false"; Enabled = Attr("enabled") != "false"; }
        public HostRibbon Ribbon { get; }
        public XElement Xml { get; }
        /// <summary>The element name: tab, group, button or toggleButton.</summary>
        public string Kind { get { return Xml.Name.LocalName; } }
        public string Id { get { return Attr("id") ?? Attr("idMso") ?? ""; } }
        /// <summary>The window: its Explorer or Inspector object.</summary>
        public object Context { get { return Ribbon.Context; } }
        public string Tag { get { return Attr("tag") ?? ""; } }
        public bool IsLarge { get { return Attr("size") == "large"; } }
        public bool IsToggle { get { return Kind == "toggleButton"; } }
        public List<RibbonElement> Children { get; } = new List<RibbonElement>();
        public string Label { get; internal set; }
        public string Supertip { get; internal set; }
        public Image Image { get; internal set; }
        public bool Enabled { get; internal set; }
        public bool Visible { get; internal set; }
        public bool Pressed { get; internal set; }
        public string Attr(string name) { return (string)Xml.Attribute(name); }
        public override string ToString() { return Kind + " " + Id + " \"" + Label + "\"" + (Enabled ? "" : " disabled") + (Visible ? "" : " hidden") + (Pressed ? " pressed" : ""); }
    }

    /// <summary>The ribbon of one window (explorer or inspector).</summary>
    public sealed class HostRibbon
    {
        public static readonly XNamespace Ns = "http://schemas.microsoft.com/office/2009/07/customui";
        private bool refreshing;

        internal HostRibbon(HostSession session, string ribbonType, string xml, object context)
        {
            Session = session; RibbonType = ribbonType; Xml = xml; Context = context;
            XElement root = XElement.Parse(xml);
            OnLoad = (string)root.Attribute("onLoad");
            foreach (XElement t in root.Descendants(Ns + "tab"))
            {
                RibbonElement tab = new RibbonElement(this, t);
                foreach (XElement g in t.Elements(Ns + "group"))
                {
                    RibbonElement group = new RibbonElement(this, g);
                    foreach (XElement c in g.Elements().Where(c => c.Name == Ns + "button" || c.Name == Ns + "toggleButton"))
                        group.Children.Add(new RibbonElement(this, c));
                    tab.Children.Add(group);
                }
                Tabs.Add(tab);
            }
        }

        public HostSession Session { get; }
        /// <summary>Microsoft.Outlook.Explorer, Microsoft.Outlook.Mail.Read, ...</summary>
        public string RibbonType { get; }
        public string Xml { get; }
        public object Context { get; }
        internal string OnLoad { get; }
        public List<RibbonElement> Tabs { get; } = new List<RibbonElement>();
        /// <summary>Every tab, group and control.</summary>
        public IEnumerable<RibbonElement> All { get { return Tabs.SelectMany(t => new[] { t }.Concat(t.Children.SelectMany(g => new[] { g }.Concat(g.Children)))); } }
        public RibbonElement this[string id] { get { return All.FirstOrDefault(e => e.Id == id) ?? throw new KeyNotFoundException("No ribbon control " + id + " in " + RibbonType); } }
        /// <summary>Set when invalidated while its window was not active; refreshed on activation.</summary>
        public bool Dirty { get; internal set; }
        /// <summary>Raised after the callbacks were asked again (the window redraws).</summary>
        public event Action Changed;
        /// <summary>Raised before an onAction callback (the window hands its edits to the item).</summary>
        public event Action Clicking;
        /// <summary>Raised after an onAction callback and the refresh that follows it.</summary>
        public event Action Clicked;

        /// <summary>Asks every callback again (all controls, or the one named).</summary>
        public void Refresh(string id = null)
        {
            if (refreshing) return;
            refreshing = true;
            try
            {
                Dirty = false;
                foreach (RibbonElement e in All.Where(e => id == null || e.Id == id).ToList())
                {
                    e.Label = Ask<string>(e, "getLabel") ?? e.Attr("label") ?? e.Id;
                    e.Supertip = Ask<string>(e, "getSupertip") ?? e.Attr("supertip") ?? e.Attr("screentip");
                    if (e.Attr("getImage") != null) e.Image = ToImage(Ask<object>(e, "getImage"));
                    if (e.Attr("getEnabled") != null) e.Enabled = Ask<bool?>(e, "getEnabled") ?? e.Enabled;
                    if (e.Attr("getVisible") != null) e.Visible = Ask<bool?>(e, "getVisible") ?? e.Visible;
                    if (e.Attr("getPressed") != null) e.Pressed = Ask<bool?>(e, "getPressed") ?? e.Pressed;
                }
            }
            finally { refreshing = false; }
            Changed?.Invoke();
        }

        /// <summary>Office's invalidation: at once for the active window, else when it is activated.</summary>
        internal void Invalidate(string id)
        {
            if (Session.ActiveWindow == Context) Refresh(id);
            else Dirty = true;
        }

        public bool Click(string id) { return Click(this[id]); }

        /// <summary>
        /// Calls onAction as Office does: (control) for a button, (control, pressed) for a toggle
        /// button with its new state; then asks every callback again. False when the control is
        /// disabled, hidden or has no onAction.
        /// </summary>
        public bool Click(RibbonElement e)
        {
            string onAction = e.Attr("onAction");
            if (!e.Enabled || !e.Visible || onAction == null) return false;
            Session.ActivateWindow(Context);
            Clicking?.Invoke();
            object[] args = e.IsToggle ? new object[] { e, !e.Pressed } : new object[] { e };
            Session.TryCall(onAction, args);
            if (e.IsToggle && e.Attr("getPressed") == null && args.Length > 1) e.Pressed = (bool)args[1];
            Refresh();
            Clicked?.Invoke();
            return true;
        }

        private T Ask<T>(RibbonElement e, string attribute)
        {
            string callback = e.Attr(attribute);
            if (callback == null) return default(T);
            object r = Session.TryCall(callback, new object[] { e });
            return r is T t ? t : default(T);
        }

        /// <summary>A ribbon image: LANNELIATools.PictureDisp holds the image; a real OLE picture is read from its handle.</summary>
        private static Image ToImage(object picture)
        {
            if (picture is LANNELIATools.PictureDisp pd) return pd.Image;
            if (picture is Image image) return image;
            if (picture is stdole.IPictureDisp p)
                try { return Image.FromHbitmap(new IntPtr(p.Handle)); } catch (Exception) { }
            return null;
        }
    }

    /// <summary>The IRibbonUI handed to onLoad; one for the add-in, covering every window's ribbon.</summary>
    internal sealed class HostRibbonUI : IRibbonUI
    {
        private readonly HostSession session;
        internal HostRibbonUI(HostSession session) { this.session = session; }
        public void Invalidate() { foreach (HostRibbon r in session.Ribbons) r.Invalidate(null); }
        public void InvalidateControl(string ControlID) { foreach (HostRibbon r in session.Ribbons) r.Invalidate(ControlID); }
    }
}
