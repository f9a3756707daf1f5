/*
 * Keeps the add-in's static references. The add-in object and the Outlook factory are each
 * assigned once, and the ribbon and form-region collections are built from them on first access
 * and then cached. The form-region collection type adds indexers that fetch the regions for a
 * given Explorer or Inspector window.
 */
namespace QIOutlookAddIn
{
    using Microsoft.Office.Interop.Outlook;
    using Microsoft.Office.Tools;
    using Microsoft.Office.Tools.Outlook;
    using System;
    using System.Collections;
    

    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
    sealed partial class Globals
    {
        
        /// <summary>
        /// Private so Globals cannot be instantiated; all access goes through its static members.
        /// </summary>
        private Globals()
        {
        }


        internal static ThisAddIn ThisAddIn
        {
            get
            {
                return Globals._ThisAddIn;
            }
            set
            {
                // Write-once: the first non-null assignment is stored, and any later one throws
                // NotSupportedException, even if it passes the same object. Assigning null while
                // still unset changes nothing and leaves the property open.
                if ((Globals._ThisAddIn == null))
                {
                    Globals._ThisAddIn = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
        internal static Microsoft.Office.Tools.Outlook.Factory Factory
        {
            get
            {
                return Globals._factory;
            }
            set
            {
                // Same write-once rule as ThisAddIn.
                if ((Globals._factory == null))
                {
                    Globals._factory = value;
                }
                else
                {
                    throw new System.NotSupportedException();
                }
            }
        }
        
        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                // Built on the first read from Factory.GetRibbonFactory(), so Factory must already
                // be set or this throws NullReferenceException. Later reads return the cached
                // instance.
                if ((Globals._ThisRibbonCollection == null))
                {
                    Globals._ThisRibbonCollection = new ThisRibbonCollection(Globals.Factory.GetRibbonFactory());
                }
                return Globals._ThisRibbonCollection;
            }
        }
        
        private static ThisRibbonCollection _ThisRibbonCollection;
        
        internal static ThisFormRegionCollection FormRegions
        {
            get
            {
                // Needs ThisAddIn set before the first read; the list it returns is wrapped once
                // and then reused.
                if ((Globals._ThisFormRegionCollection == null))
                {
                    Globals._ThisFormRegionCollection = new ThisFormRegionCollection(Globals.ThisAddIn.GetFormRegions());
                }
                return Globals._ThisFormRegionCollection;
            }
        }
        
        private static ThisFormRegionCollection _ThisFormRegionCollection;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    sealed class ThisFormRegionCollection : FormRegionCollectionBase
    {
        
        public ThisFormRegionCollection(System.Collections.Generic.IList<IFormRegion> list) : 
                base(list)
        {
        }
        
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Explorer explorer]
        {
            // Not cached: each access asks ThisAddIn again and casts the result, so a result of
            // another type throws InvalidCastException.
            get
            {
                return ((WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(explorer, typeof(WindowFormRegionCollection))));
            }
        }
        
        internal WindowFormRegionCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get
            {
                return ((WindowFormRegionCollection)(Globals.ThisAddIn.GetFormRegions(inspector, typeof(WindowFormRegionCollection))));
            }
        }
    }
}
