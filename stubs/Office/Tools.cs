// Stand-in for the VSTO runtime (Microsoft.Office.Tools, .Outlook, .Ribbon): the designer-ribbon and
// form-region types the add-in's generated code names. The host program loads the XML ribbon, so
// these only have to build and hold their values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.Office.Tools.Ribbon
{
    public enum RibbonControlIdType { Custom = 0, Office = 1 }
    public class RibbonControlId { public RibbonControlIdType ControlIdType { get; set; } public string OfficeId { get; set; } = ""; }
    public class RibbonControlEventArgs : EventArgs { }
    public class RibbonUIEventArgs : EventArgs { }
    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonComponent : Component
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public RibbonControlId ControlId { get; } = new RibbonControlId();
        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }
    }
    public class RibbonControl : RibbonComponent { public bool Enabled { get; set; } = true; public bool Visible { get; set; } = true; }
    public class RibbonButton : RibbonControl
    {
        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public string SuperTip { get; set; }
        public event RibbonControlEventHandler Click;
        public void PerformClick() { Click?.Invoke(this, new RibbonControlEventArgs()); }
    }
    public class RibbonToggleButton : RibbonButton { public bool Checked { get; set; } }
    public class RibbonGroup : RibbonComponent { public IList<RibbonControl> Items { get; } = new List<RibbonControl>(); }
    public class RibbonTab : RibbonComponent { public IList<RibbonGroup> Groups { get; } = new List<RibbonGroup>(); }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonToggleButton CreateRibbonToggleButton() { return new RibbonToggleButton(); }
    }

    public interface IRibbonExtension { }

    public class OfficeRibbon : Component, IRibbonExtension
    {
        public string Name { get; set; }
        public string RibbonType { get; set; }
        public string RibbonId { get { return RibbonType; } }
        public IList<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public event RibbonUIEventHandler Load;
        public void OnLoad() { Load?.Invoke(this, new RibbonUIEventArgs()); }
    }

    public class RibbonBase : OfficeRibbon
    {
        public RibbonBase(RibbonFactory factory) { Factory = factory; }
        public RibbonFactory Factory { get; }
    }

    public class RibbonCollectionBase : IEnumerable<IRibbonExtension>
    {
        protected RibbonCollectionBase(RibbonFactory factory) { }
        /// <summary>
        /// In this stub the collection always enumerates nothing, whatever ribbons a derived class
        /// holds. In VSTO the collection enumerates the add-in's ribbons.
        /// </summary>
        public IEnumerator<IRibbonExtension> GetEnumerator() { return new List<IRibbonExtension>().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface IFormRegion { }

    public class FormRegionCollectionBase : IEnumerable<IFormRegion>
    {
        private readonly IList<IFormRegion> list;
        public FormRegionCollectionBase(IList<IFormRegion> list) { this.list = list; }
        public IEnumerator<IFormRegion> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Factory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();
        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory() { return ribbonFactory; }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    /// <summary>
    /// What the Office add-in runtime gives an Outlook add-in: the host application, start-up and
    /// shut-down, and the ribbon service asked for by the host.
    /// </summary>
    public abstract class OutlookAddInBase
    {
        protected object HostApplication;
        public event EventHandler Startup;
        public event EventHandler Shutdown;
        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider) { }
        protected virtual void Initialize() { }
        protected virtual void InternalStartup() { }
        protected virtual Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject() { return null; }

        /// <summary>Called by the host: hands over its application, initialises and raises Startup.</summary>
        public void Load(object application)
        {
            HostApplication = application;
            Initialize();
            InternalStartup();
            Startup?.Invoke(this, EventArgs.Empty);
        }
        public void Unload() { Shutdown?.Invoke(this, EventArgs.Empty); }
        public object RequestService(Guid serviceGuid)
        {
            return serviceGuid == typeof(Microsoft.Office.Core.IRibbonExtensibility).GUID ? CreateRibbonExtensibilityObject() : null;
        }
    }
}
