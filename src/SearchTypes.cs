namespace QIOutlookAddIn
{
    /// <summary>
    /// Which box SelectAction fills with the filter value; the order of cbActionSearchDefaultItem.
    /// </summary>
    public enum SearchTypes
    {
        Name = 0,
        Action = 1,
    }
}
