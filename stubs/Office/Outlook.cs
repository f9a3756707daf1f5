// Stand-in for the Outlook object model (Microsoft.Office.Interop.Outlook): the members the add-in
// and the host program call, over a mail store kept in an XML file (OutlookStore.cs). Members that
// the real interop hands back as a variant (CreateItem, GetItemFromID, Items.Add,
// PropertyAccessor.GetProperty) return dynamic, as with embedded interop types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2, olTaskItem = 3 }
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderOutbox = 4, olFolderSentMail = 5, olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10, olFolderTasks = 13, olFolderDrafts = 16 }
    public enum OlBodyFormat { olFormatUnspecified = 0, olFormatPlain = 1, olFormatHTML = 2, olFormatRichText = 3 }
    public enum OlAttachmentType { olByValue = 1, olByReference = 4, olEmbeddeditem = 5, olOLE = 6 }
    public enum OlMailRecipientType { olOriginator = 0, olTo = 1, olCC = 2, olBCC = 3 }
    public enum OlUserPropertyType { olText = 1, olNumber = 3, olDateTime = 5, olYesNo = 6, olInteger = 20 }
    public enum OlTaskStatus { olTaskNotStarted = 0, olTaskInProgress = 1, olTaskComplete = 2, olTaskWaiting = 3, olTaskDeferred = 4 }

    /// <summary>Values by name, kept as they are written; the base of every stored object.</summary>
    public class PropertyBag
    {
        internal readonly Dictionary<string, object> P = new Dictionary<string, object>();
        protected T Get<T>([CallerMemberName] string name = null) { return P.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        protected string Str([CallerMemberName] string name = null) { return P.TryGetValue(name, out object v) ? v as string ?? "" : ""; }
        protected virtual void Set(object value, [CallerMemberName] string name = null) { P[name] = value; }
    }

    public class Application
    {
        internal OutlookStore Store;
        public Application(string storeFile) { Store = OutlookStore.Load(this, storeFile); }
        public string Name { get { return "Outlook"; } }
        /// <summary>
        /// Always reports this fixed string here, whereas Outlook returns the version of the
        /// installed build.
        /// </summary>
        public string Version { get { return "16.0.0.0"; } }
        public NameSpace Session { get { return Store.NameSpace; } }
        public NameSpace GetNamespace(string Type) { return Store.NameSpace; }
        /// <summary>Set by the host: the window in front.</summary>
        public Explorer Explorer { get; set; }
        public Inspector Inspector { get; set; }
        public Explorer ActiveExplorer() { return Explorer; }
        public Inspector ActiveInspector() { return Inspector; }
        public dynamic CreateItem(OlItemType ItemType) { return OutlookItem.Create(Store, ItemType); }
        public void SaveStore() { Store.Save(); }
    }

    public class Store { public string DisplayName { get; internal set; } public string FilePath { get; internal set; } }

    public class NameSpace
    {
        internal OutlookStore Store;
        public Folders Folders { get; } = new Folders(null);
        public Accounts Accounts { get; } = new Accounts();
        public string CurrentProfileName { get; internal set; } = "Outlook";
        public Store DefaultStore { get { return new Store { DisplayName = Folders[1].Name, FilePath = Store.FileName }; } }
        public Recipient CurrentUser { get { Account a = Accounts.FirstOrDefault(); return a == null ? null : CreateRecipient(a.SmtpAddress, a.DisplayName); } }
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return Store.AllFolders().FirstOrDefault(f => f.DefaultFolderType == FolderType);
        }
        public MAPIFolder GetFolderFromID(string EntryIDFolder, object EntryIDStore = null)
        {
            MAPIFolder f = Store.AllFolders().FirstOrDefault(x => x.EntryID == EntryIDFolder);
            if (f == null) throw new System.Exception("The folder " + EntryIDFolder + " was not found.");
            return f;
        }
        public dynamic GetItemFromID(string EntryIDItem, object EntryIDStore = null)
        {
            foreach (MAPIFolder f in Store.AllFolders())
                foreach (OutlookItem i in f.Items.List)
                    if (i.EntryID == EntryIDItem) return i;
            throw new System.Exception("The item " + EntryIDItem + " was not found.");
        }
        public Recipient CreateRecipient(string RecipientName) { return CreateRecipient(RecipientName, null); }
        internal Recipient CreateRecipient(string address, string name)
        {
            Recipient r = new Recipient { Session = this };
            r.P["Address"] = address; r.P["Name"] = name ?? address;
            return r;
        }
        /// <summary>
        /// Any ID gives an entry whose address and name are the ID itself, and nothing is looked
        /// up; Outlook resolves the ID against the address book.
        /// </summary>
        public AddressEntry GetAddressEntryFromID(string ID) { return new AddressEntry { Address = ID, Name = ID }; }
    }

    public class Account { public string SmtpAddress { get; set; } public string DisplayName { get; set; } }
    public class Accounts : List<Account> { }

    public class Folders : IEnumerable
    {
        internal readonly List<MAPIFolder> List = new List<MAPIFolder>();
        private readonly MAPIFolder parent;
        internal Folders(MAPIFolder parent) { this.parent = parent; }
        public int Count { get { return List.Count; } }
        public MAPIFolder this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
    }

    public class MAPIFolder
    {
        internal OutlookStore Store;
        internal OlDefaultFolders? DefaultFolderType;
        public string Name { get; set; }
        public string EntryID { get; internal set; }
        public string StoreID { get; internal set; }
        public string DefaultMessageClass { get; internal set; }
        public object Parent { get; internal set; }
        public Folders Folders { get; }
        public Items Items { get; }
        public UserDefinedProperties UserDefinedProperties { get; } = new UserDefinedProperties();
        public View CurrentView { get; internal set; }
        internal MAPIFolder() { Folders = new Folders(this); Items = new Items(this); CurrentView = new TableView(this); }
        public string FolderPath { get { return (Parent is MAPIFolder p ? p.FolderPath : "\\") + "\\" + Name; } }
    }
    public class Folder : MAPIFolder { }

    public class Items : IEnumerable
    {
        internal readonly List<OutlookItem> List = new List<OutlookItem>();
        internal readonly MAPIFolder Folder;
        internal Items(MAPIFolder folder) { Folder = folder; }
        public int Count { get { return List.Count; } }
        public object this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
        public dynamic Add(object Type)
        {
            OutlookItem i = OutlookItem.Create(Folder.Store, (OlItemType)Type);
            i.Folder = Folder;
            return i;
        }
        /// <summary>Only the restriction "@SQL=Not("property" Is Null)" is understood.</summary>
        public Items Restrict(string Filter)
        {
            // Only the text between the first two double quotes is used, as a key in the item's
            // values, and the rest of the filter is ignored, so a filter with no quote keeps every
            // item; Outlook parses the whole filter and rejects one it cannot read.
            Items r = new Items(Folder);
            string[] parts = Filter.Split('"');
            foreach (OutlookItem i in List)
                if (parts.Length < 2 || i.P.ContainsKey(parts[1])) r.List.Add(i);
            return r;
        }
    }

    public class Selection : IEnumerable
    {
        private readonly List<object> items;
        public Selection(IEnumerable<object> items) { this.items = items.ToList(); }
        public int Count { get { return items.Count; } }
        public object this[int Index] { get { return items[Index - 1]; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    public class Explorer
    {
        public MAPIFolder CurrentFolder { get; set; }
        public Selection Selection { get; set; } = new Selection(new object[0]);
        public event Action SelectionChange;
        public event Action FolderSwitch;
        /// <summary>Called by the host when the user selects items or another folder.</summary>
        public void RaiseSelectionChange() { SelectionChange?.Invoke(); }
        public void RaiseFolderSwitch() { FolderSwitch?.Invoke(); }
    }

    public class Inspector
    {
        public Inspector(object item) { CurrentItem = item; }
        public object CurrentItem { get; }
    }

    /// <summary>A field of a table view; user properties are named by their MAPI string schema.</summary>
    public class ViewField
    {
        public string ViewXMLSchemaName { get; internal set; }
        public ColumnFormat ColumnFormat { get; } = new ColumnFormat();
    }
    public class ColumnFormat { public string Label { get; set; } public int Width { get; set; } = 10; }
    public class ViewFields : IEnumerable
    {
        internal readonly List<ViewField> List = new List<ViewField>();
        private readonly MAPIFolder folder;
        internal ViewFields(MAPIFolder folder) { this.folder = folder; }
        public int Count { get { return List.Count; } }
        public ViewField this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
        /// <summary>A user property can only be shown once the folder knows it (UserDefinedProperties).</summary>
        public ViewField Add(string PropertyName)
        {
            if (folder.UserDefinedProperties.Find(PropertyName) == null && !OutlookItem.IsBuiltIn(PropertyName))
                throw new System.Exception("The property \"" + PropertyName + "\" is not known in this folder.");
            ViewField f = new ViewField { ViewXMLSchemaName = OutlookItem.IsBuiltIn(PropertyName) ? PropertyName : UserProperty.SchemaPrefix + PropertyName };
            f.ColumnFormat.Label = PropertyName;
            List.Add(f);
            return f;
        }
        public void Remove(object Index) { List.RemoveAt((Index is int i ? i : List.FindIndex(f => f.ColumnFormat.Label == (string)Index) + 1) - 1); }
    }
    /// <summary>
    /// Save and Apply do nothing in this stub, while in Outlook they store the view's settings and
    /// make the view the one in use.
    /// </summary>
    public class View { public string Name { get; set; } = "Compact"; public void Save() { } public void Apply() { } }
    public class TableView : View
    {
        internal TableView(MAPIFolder folder) { ViewFields = new ViewFields(folder); }
        public ViewFields ViewFields { get; }
    }

    public class UserDefinedProperty { public string Name { get; internal set; } public OlUserPropertyType Type { get; internal set; } internal UserDefinedProperties Owner; public void Delete() { Owner.List.Remove(this); } }
    public class UserDefinedProperties : IEnumerable
    {
        internal readonly List<UserDefinedProperty> List = new List<UserDefinedProperty>();
        public int Count { get { return List.Count; } }
        public UserDefinedProperty this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
        public UserDefinedProperty Find(string Name) { return List.FirstOrDefault(p => p.Name == Name); }
        public UserDefinedProperty Add(string Name, OlUserPropertyType Type, object DisplayFormat = null, object Formula = null)
        {
            UserDefinedProperty p = Find(Name);
            if (p == null) List.Add(p = new UserDefinedProperty { Name = Name, Type = Type, Owner = this });
            return p;
        }
        public void Remove(int Index) { List.RemoveAt(Index - 1); }
    }

    public class UserProperty
    {
        internal const string SchemaPrefix = "http://schemas.microsoft.com/mapi/string/{00020329-0000-0000-C000-000000000046}/";
        internal OutlookItem Item;
        public string Name { get; internal set; }
        public OlUserPropertyType Type { get; internal set; }
        public object Value { get { return Item.P.TryGetValue(SchemaPrefix + Name, out object v) ? v : null; } set { Item.SetValue(SchemaPrefix + Name, value); } }
        public void Delete() { Item.UserProperties.Remove(Item.UserProperties.IndexOf(Name)); }
    }
    public class UserProperties : IEnumerable
    {
        internal readonly List<UserProperty> List = new List<UserProperty>();
        private readonly OutlookItem item;
        internal UserProperties(OutlookItem item) { this.item = item; }
        public int Count { get { return List.Count; } }
        public UserProperty this[object Index] { get { return Index is int i ? List[i - 1] : Find((string)Index); } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
        internal int IndexOf(string name) { return List.FindIndex(p => p.Name == name) + 1; }
        public UserProperty Find(string Name, object Custom = null) { return List.FirstOrDefault(p => p.Name == Name); }
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            UserProperty p = Find(Name);
            if (p == null)
            {
                List.Add(p = new UserProperty { Item = item, Name = Name, Type = Type });
                item.Saved = false;
                if (!(AddToFolderFields is bool b && !b)) item.Folder?.UserDefinedProperties.Add(Name, Type);
            }
            return p;
        }
        public void Remove(int Index) { UserProperty p = List[Index - 1]; List.RemoveAt(Index - 1); item.P.Remove(UserProperty.SchemaPrefix + p.Name); item.Saved = false; }
    }

    /// <summary>MAPI properties by their proptag URL. A missing one reads as the empty value of its type.</summary>
    public class PropertyAccessor
    {
        private readonly PropertyBag bag;
        internal PropertyAccessor(PropertyBag bag) { this.bag = bag; }
        public dynamic GetProperty(string SchemaName)
        {
            if (bag.P.TryGetValue(SchemaName, out object v)) return v;
            // A missing tag ending in 001E or 001F gives an empty string, and one ending in 0003
            // gives zero, where Outlook raises an error for any property it cannot find; only
            // other tags reach the throw below.
            if (SchemaName.EndsWith("001E") || SchemaName.EndsWith("001F")) return "";
            if (SchemaName.EndsWith("0003")) return 0;
            throw new System.Exception("The property \"" + SchemaName + "\" is unknown or cannot be found.");
        }
        public void SetProperty(string SchemaName, object Value) { bag.P[SchemaName] = Value; }
        public string BinaryToString(object Value) { return BitConverter.ToString((byte[])Value).Replace("-", ""); }
    }

    public class AddressEntry
    {
        public string Address { get; set; }
        public string Name { get; set; }
        public string Type { get { return Address != null && Address.Contains("@") ? "SMTP" : "EX"; } }
        /// <summary>
        /// Both lookups always give null here; Outlook returns the Exchange user or distribution
        /// list when the entry is one.
        /// </summary>
        public ExchangeUser GetExchangeUser() { return null; }
        public ExchangeDistributionList GetExchangeDistributionList() { return null; }
    }
    public class ExchangeUser { public string PrimarySmtpAddress { get; set; } }
    public class ExchangeDistributionList { public string PrimarySmtpAddress { get; set; } }

    public class Recipient : PropertyBag
    {
        internal NameSpace Session;
        public string Address { get { return Str(); } }
        public string Name { get { return Str(); } }
        public int Type { get { return Get<int>(); } set { Set(value); } }
        /// <summary>
        /// An address counts as resolved merely by containing "@", and Resolve checks nothing
        /// beyond that; Outlook resolves the name against the address books and can match names
        /// without an "@".
        /// </summary>
        public bool Resolved { get { return Address.Contains("@"); } }
        public bool Resolve() { return Resolved; }
        public AddressEntry AddressEntry { get { return new AddressEntry { Address = Address, Name = Name }; } }
    }
    public class Recipients : IEnumerable
    {
        internal readonly List<Recipient> List = new List<Recipient>();
        internal MailItem Mail;
        public int Count { get { return List.Count; } }
        public Recipient this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
        public Recipient Add(string Name)
        {
            Recipient r = Mail.Store.NameSpace.CreateRecipient(Name.Trim(), null);
            r.Type = (int)OlMailRecipientType.olTo;
            List.Add(r);
            Mail.Saved = false;
            return r;
        }
        public bool ResolveAll() { return List.All(r => r.Resolve()); }
        public void Remove(int Index) { List.RemoveAt(Index - 1); Mail.Saved = false; }
    }

    public class Attachment : PropertyBag
    {
        internal const string DataTag = "http://schemas.microsoft.com/mapi/proptag/0x37010102";
        public string FileName { get { return Str(); } set { Set(value); } }
        public string DisplayName { get { return FileName; } }
        public OlAttachmentType Type { get { return Get<OlAttachmentType?>() ?? OlAttachmentType.olByValue; } set { Set(value); } }
        public int Index { get; internal set; }
        public int Size { get { return (P.TryGetValue(DataTag, out object d) ? d as byte[] : null)?.Length ?? 0; } }
        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(this); } }
        public void SaveAsFile(string Path) { System.IO.File.WriteAllBytes(Path, (byte[])P[DataTag]); }
    }
    public class Attachments : IEnumerable
    {
        internal readonly List<Attachment> List = new List<Attachment>();
        public int Count { get { return List.Count; } }
        public Attachment this[int Index] { get { return List[Index - 1]; } }
        public IEnumerator GetEnumerator() { return List.ToList().GetEnumerator(); }
        public Attachment Add(string Source)
        {
            Attachment a = new Attachment { FileName = System.IO.Path.GetFileName(Source), Index = List.Count + 1 };
            a.P[Attachment.DataTag] = System.IO.File.ReadAllBytes(Source);
            List.Add(a);
            return a;
        }
    }

    /// <summary>What every Outlook item has: identity, subject, body, folder, user properties.</summary>
    public abstract class OutlookItem : PropertyBag
    {
        internal OutlookStore Store;
        internal MAPIFolder Folder;
        internal abstract OlDefaultFolders DefaultFolder { get; }
        public UserProperties UserProperties { get; }
        protected OutlookItem() { UserProperties = new UserProperties(this); }

        internal static OutlookItem Create(OutlookStore store, OlItemType type)
        {
            OutlookItem i = type == OlItemType.olMailItem ? new MailItem() : type == OlItemType.olAppointmentItem ? new AppointmentItem()
                : type == OlItemType.olContactItem ? (OutlookItem)new ContactItem() : new TaskItem();
            i.Store = store;
            i.P["CreationTime"] = DateTime.Now;
            return i;
        }
        internal static bool IsBuiltIn(string name) { return typeof(MailItem).GetProperty(name) != null; }
        internal void SetValue(string name, object value) { P[name] = value; Saved = false; }
        protected override void Set(object value, [CallerMemberName] string name = null) { SetValue(name, value); }

        public string EntryID { get { return Str(); } internal set { P["EntryID"] = value; } }
        public string MessageClass { get { return Str(); } set { Set(value); } }
        public string Subject { get { return Str(); } set { Set(value); } }
        public string Body { get { return Str(); } set { Set(value); } }
        public DateTime CreationTime { get { return Get<DateTime>(); } }
        public DateTime LastModificationTime { get { return Get<DateTime>(); } }
        public bool Saved { get; internal set; }
        public object Parent { get { return Folder; } }
        public NameSpace Session { get { return Store.NameSpace; } }
        public PropertyAccessor PropertyAccessor { get { return new PropertyAccessor(this); } }

        /// <summary>Stores the item (in the default folder of its kind when new) and writes the store file.</summary>
        public void Save()
        {
            if (Folder == null) Folder = Store.NameSpace.GetDefaultFolder(DefaultFolder);
            if (!Folder.Items.List.Contains(this)) Folder.Items.List.Add(this);
            if (EntryID == "") EntryID = Guid.NewGuid().ToString("N").ToUpper();
            P["LastModificationTime"] = DateTime.Now;
            Saved = true;
            Store.Save();
        }
        /// <summary>
        /// The item is dropped from its folder outright and the store file is rewritten; Outlook
        /// instead moves a deleted item into Deleted Items unless it already sits there.
        /// </summary>
        public void Delete() { Folder?.Items.List.Remove(this); Store.Save(); }
    }

    public class MailItem : OutlookItem
    {
        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderDrafts; } }
        public MailItem() { MessageClass = "IPM.Note"; Recipients = new Recipients { Mail = this }; ReplyRecipients = new Recipients { Mail = this }; }
        public Recipients Recipients { get; }
        public Recipients ReplyRecipients { get; }
        public Attachments Attachments { get; } = new Attachments();
        private string Joined(OlMailRecipientType t) { return string.Join("; ", Recipients.List.Where(r => r.Type == (int)t).Select(r => r.Name)); }
        public string To { get { return Joined(OlMailRecipientType.olTo); } }
        public string CC { get { return Joined(OlMailRecipientType.olCC); } }
        public string BCC { get { return Joined(OlMailRecipientType.olBCC); } }
        public string SenderEmailAddress { get { return Str(); } set { Set(value); } }
        public string SenderName { get { return Str(); } set { Set(value); } }
        public string SenderEmailType { get { return SenderEmailAddress.Contains("@") || SenderEmailAddress == "" ? "SMTP" : "EX"; } }
        public AddressEntry Sender { get { return SenderEmailAddress == "" ? null : new AddressEntry { Address = SenderEmailAddress, Name = SenderName }; } }
        public OlBodyFormat BodyFormat { get { return Get<OlBodyFormat?>() ?? OlBodyFormat.olFormatPlain; } set { Set(value); } }
        public string HTMLBody { get { return Str(); } set { Set(value); } }
        public DateTime ReceivedTime { get { return Get<DateTime?>() ?? new DateTime(4501, 1, 1); } set { Set(value); } }
        public DateTime SentOn { get { return Get<DateTime?>() ?? new DateTime(4501, 1, 1); } set { Set(value); } }
    }

    public class AppointmentItem : OutlookItem
    {
        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderCalendar; } }
        public AppointmentItem() { MessageClass = "IPM.Appointment"; }
        public DateTime Start { get { return Get<DateTime>(); } set { Set(value); } }
        public DateTime End { get { return Get<DateTime>(); } set { Set(value); } }
        public string Location { get { return Str(); } set { Set(value); } }
        public bool AllDayEvent { get { return Get<bool>(); } set { Set(value); } }
    }

    public class TaskItem : OutlookItem
    {
        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderTasks; } }
        public TaskItem() { MessageClass = "IPM.Task"; }
        public DateTime StartDate { get { return Get<DateTime?>() ?? new DateTime(4501, 1, 1); } set { Set(value); } }
        public DateTime DueDate { get { return Get<DateTime?>() ?? new DateTime(4501, 1, 1); } set { Set(value); } }
        public DateTime DateCompleted { get { return Get<DateTime?>() ?? new DateTime(4501, 1, 1); } set { Set(value); } }
        public OlTaskStatus Status { get { return Get<OlTaskStatus>(); } set { Set(value); } }
        public bool Complete { get { return Status == OlTaskStatus.olTaskComplete; } set { Status = value ? OlTaskStatus.olTaskComplete : OlTaskStatus.olTaskNotStarted; } }
    }

    public class ContactItem : OutlookItem
    {
        internal override OlDefaultFolders DefaultFolder { get { return OlDefaultFolders.olFolderContacts; } }
        public ContactItem() { MessageClass = "IPM.Contact"; }
        /// <summary>
        /// Read-only in this stub and built by joining the non-empty first, middle and last names,
        /// whereas Outlook's FullName can also be set, which splits it into the name parts.
        /// </summary>
        public string FullName { get { return string.Join(" ", new[] { FirstName, MiddleName, LastName }.Where(s => s != "")); } }
        /// <summary>
        /// Also read-only here, joined from the address parts; Outlook lets HomeAddress be set as
        /// well.
        /// </summary>
        public string HomeAddress { get { return string.Join(", ", new[] { HomeAddressStreet, HomeAddressPostalCode + " " + HomeAddressCity, HomeAddressState, HomeAddressCountry }.Select(s => s.Trim()).Where(s => s != "")); } }
        public string FirstName { get { return Str(); } set { Set(value); } }
        public string LastName { get { return Str(); } set { Set(value); } }
        public string MiddleName { get { return Str(); } set { Set(value); } }
        public string Title { get { return Str(); } set { Set(value); } }
        public string Suffix { get { return Str(); } set { Set(value); } }
        public string CompanyName { get { return Str(); } set { Set(value); } }
        public string JobTitle { get { return Str(); } set { Set(value); } }
        public string Profession { get { return Str(); } set { Set(value); } }
        public string Email1Address { get { return Str(); } set { Set(value); } }
        public string Email2Address { get { return Str(); } set { Set(value); } }
        public string Email3Address { get { return Str(); } set { Set(value); } }
        public string OtherTelephoneNumber { get { return Str(); } set { Set(value); } }
        public string PagerNumber { get { return Str(); } set { Set(value); } }
        public string OtherFaxNumber { get { return Str(); } set { Set(value); } }
        public string HomeFaxNumber { get { return Str(); } set { Set(value); } }
        public string BusinessFaxNumber { get { return Str(); } set { Set(value); } }
        public string HomeTelephoneNumber { get { return Str(); } set { Set(value); } }
        public string Home2TelephoneNumber { get { return Str(); } set { Set(value); } }
        public string BusinessTelephoneNumber { get { return Str(); } set { Set(value); } }
        public string Business2TelephoneNumber { get { return Str(); } set { Set(value); } }
        public string MobileTelephoneNumber { get { return Str(); } set { Set(value); } }
        public string CompanyMainTelephoneNumber { get { return Str(); } set { Set(value); } }
        public string HomeAddressStreet { get { return Str(); } set { Set(value); } }
        public string HomeAddressCity { get { return Str(); } set { Set(value); } }
        public string HomeAddressState { get { return Str(); } set { Set(value); } }
        public string HomeAddressPostalCode { get { return Str(); } set { Set(value); } }
        public string HomeAddressCountry { get { return Str(); } set { Set(value); } }
    }
}
