namespace QIOutlookAddIn
{
    /// <summary>
    /// The part the Office tools generate: the host application, Globals, start-up wiring and the
    /// form regions.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
        internal Microsoft.Office.Interop.Outlook.Application Application;
        private readonly System.Collections.Generic.List<Microsoft.Office.Tools.Outlook.IFormRegion> formRegions = new System.Collections.Generic.List<Microsoft.Office.Tools.Outlook.IFormRegion>();

        public ThisAddIn(Microsoft.Office.Tools.Outlook.Factory factory, System.IServiceProvider serviceProvider) : base(factory, serviceProvider)
        {
            Globals.Factory = factory;
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Application = (Microsoft.Office.Interop.Outlook.Application)this.HostApplication;
            Globals.ThisAddIn = this;
        }

        protected override void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        internal System.Collections.Generic.IList<Microsoft.Office.Tools.Outlook.IFormRegion> GetFormRegions()
        {
            return formRegions;
        }

        /// <summary>
        /// The open form regions of one explorer or inspector, as a collection of the asked type.
        /// </summary>
        internal object GetFormRegions(object windowItem, System.Type collectionType)
        {
            return System.Activator.CreateInstance(collectionType, formRegions);
        }
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory) : base(factory)
        {
        }
    }
}

namespace QIOutlookAddIn
{
    sealed partial class Globals
    {
        private static ThisAddIn _ThisAddIn;
        private static Microsoft.Office.Tools.Outlook.Factory _factory;
    }
}
