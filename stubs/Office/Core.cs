// Stand-in for Microsoft.Office.Core (office.dll): the ribbon interfaces and enums the add-in calls.
namespace Microsoft.Office.Core
{
    public enum MsoButtonState { msoButtonUp = 0, msoButtonDown = -1, msoButtonMixed = 2 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public interface IRibbonControl
    {
        string Id { get; }
        object Context { get; }
        string Tag { get; }
    }

    /// <summary>
    /// Only Invalidate and InvalidateControl are declared here; Office's IRibbonUI also has
    /// InvalidateControlMso and the ActivateTab methods.
    /// </summary>
    public interface IRibbonUI
    {
        void Invalidate();
        void InvalidateControl(string ControlID);
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
}
