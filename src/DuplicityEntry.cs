using System.Collections.Generic;

namespace QIKeys
{
    /// <summary>
    /// A QI contact that may already stand in Outlook: DuplicityForm writes the user's decision
    /// back into Result and Contact.
    /// </summary>
    public class DuplicityEntry
    {
        public string QIID;
        public IEnumerable<string> PossibleEntryIDs;
        public QIOutlookAddIn.DuplicityResolveType Result;
        public Microsoft.Office.Interop.Outlook.ContactItem Contact;
    }
}
