/*
 * Three outcomes for resolving a duplicate, each with a fixed integer value.
 */
namespace QIOutlookAddIn
{
    public enum DuplicityResolveType
    {
        CreateNew = 0,
        PairWithExisting = 1,
        Cancel = 2,
    }
}
