namespace QIOutlookAddIn
{
    /// <summary>
    /// Form region for a task's QI description; Outlook opens it, the add-in only finds it.
    /// </summary>
    internal class TaskDescriptionPanel : Microsoft.Office.Tools.Outlook.IFormRegion
    {
    }
}
