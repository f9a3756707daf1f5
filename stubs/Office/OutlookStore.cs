// Stand-in for Outlook's mail stores: the folders and items of one or more stores, read from and
// written back to one XML file. Values keep their type (t: s text, d date, b yes/no, i number,
// x bytes in Base64, or the name of an Outlook enum).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    internal class OutlookStore
    {
        internal string FileName;
        internal NameSpace NameSpace;
        private XElement root;

        internal static OutlookStore Load(Application app, string fileName)
        {
            OutlookStore s = new OutlookStore { FileName = Path.GetFullPath(fileName) };
            s.NameSpace = new NameSpace { Store = s };
            s.root = XElement.Load(s.FileName);
            s.NameSpace.CurrentProfileName = (string)s.root.Attribute("profile") ?? "Outlook";
            foreach (XElement a in s.root.Elements("account"))
                s.NameSpace.Accounts.Add(new Account { SmtpAddress = (string)a.Attribute("smtp"), DisplayName = (string)a.Attribute("name") });
            foreach (XElement st in s.root.Elements("store"))
            {
                MAPIFolder f = s.ReadFolder(st, null);
                // The root folder's EntryID doubles as its StoreID here, and ReadFolder passes it
                // down to every folder below. In Outlook a store's StoreID is its own identifier,
                // not the EntryID of one of its folders.
                f.StoreID = f.EntryID;
                s.NameSpace.Folders.List.Add(f);
            }
            return s;
        }

        internal IEnumerable<MAPIFolder> AllFolders()
        {
            Stack<MAPIFolder> todo = new Stack<MAPIFolder>(NameSpace.Folders.List.AsEnumerable().Reverse());
            while (todo.Count > 0)
            {
                MAPIFolder f = todo.Pop();
                yield return f;
                foreach (MAPIFolder c in f.Folders.List.AsEnumerable().Reverse()) todo.Push(c);
            }
        }

        private MAPIFolder ReadFolder(XElement e, MAPIFolder parent)
        {
            Folder f = new Folder { Store = this, Name = (string)e.Attribute("name"), EntryID = (string)e.Attribute("id"), Parent = parent, StoreID = parent?.StoreID };
            f.DefaultMessageClass = (string)e.Attribute("class") ?? "IPM.Note";
            if (e.Attribute("default") != null) f.DefaultFolderType = (OlDefaultFolders)Enum.Parse(typeof(OlDefaultFolders), (string)e.Attribute("default"));
            foreach (XElement p in e.Elements("prop")) f.UserDefinedProperties.Add((string)p.Attribute("name"), (OlUserPropertyType)Enum.Parse(typeof(OlUserPropertyType), (string)p.Attribute("type")));
            foreach (XElement c in e.Elements("column"))
                ((TableView)f.CurrentView).ViewFields.List.Add(new ViewField { ViewXMLSchemaName = (string)c.Attribute("schema") }.WithLabel((string)c.Attribute("label")));
            foreach (XElement i in e.Elements("item"))
            {
                string cls = (string)i.Attribute("class") ?? "IPM.Note";
                // Only these three prefixes give their own item types. Any other message class,
                // such as IPM.Post or IPM.Schedule.Meeting, loads as a MailItem here, whereas
                // Outlook gives a PostItem or a MeetingItem.
                OutlookItem item = OutlookItem.Create(this, cls.StartsWith("IPM.Appointment") ? OlItemType.olAppointmentItem : cls.StartsWith("IPM.Contact") ? OlItemType.olContactItem
                    : cls.StartsWith("IPM.Task") ? OlItemType.olTaskItem : OlItemType.olMailItem);
                item.Folder = f;
                ReadValues(i, item);
                if (item is MailItem m)
                {
                    foreach (XElement r in i.Elements("recipient"))
                    {
                        Recipient rc = NameSpace.CreateRecipient((string)r.Attribute("address"), (string)r.Attribute("name"));
                        rc.Type = (int?)r.Attribute("type") ?? (int)OlMailRecipientType.olTo;
                        ((bool?)r.Attribute("reply") == true ? m.ReplyRecipients : m.Recipients).List.Add(rc);
                    }
                    foreach (XElement a in i.Elements("attachment"))
                    {
                        Attachment at = new Attachment { Index = m.Attachments.Count + 1 };
                        ReadValues(a, at);
                        m.Attachments.List.Add(at);
                    }
                }
                foreach (XElement u in i.Elements("user"))
                    item.UserProperties.List.Add(new UserProperty { Item = item, Name = (string)u.Attribute("name"), Type = (OlUserPropertyType)Enum.Parse(typeof(OlUserPropertyType), (string)u.Attribute("type")) });
                item.Saved = true;
                f.Items.List.Add(item);
            }
            foreach (XElement c in e.Elements("folder")) f.Folders.List.Add(ReadFolder(c, f));
            return f;
        }

        private static void ReadValues(XElement e, PropertyBag bag)
        {
            foreach (XElement p in e.Elements("p"))
            {
                string t = (string)p.Attribute("t") ?? "s", v = p.Value;
                Type enumType = typeof(OlItemType).Assembly.GetType("Microsoft.Office.Interop.Outlook." + t);
                bag.P[(string)p.Attribute("n")] = t == "s" ? v : t == "d" ? DateTime.Parse(v, CultureInfo.InvariantCulture) : t == "b" ? bool.Parse(v)
                    : t == "i" ? int.Parse(v) : t == "x" ? Convert.FromBase64String(v) : enumType != null ? Enum.Parse(enumType, v) : (object)v;
            }
        }

        private static IEnumerable<XElement> WriteValues(PropertyBag bag)
        {
            foreach (KeyValuePair<string, object> kv in bag.P.Where(kv => kv.Value != null))
            {
                object v = kv.Value;
                string t = v is string ? "s" : v is DateTime ? "d" : v is bool ? "b" : v is int ? "i" : v is byte[] ? "x" : v.GetType().Name;
                string text = v is DateTime d ? d.ToString("s", CultureInfo.InvariantCulture) : v is byte[] x ? Convert.ToBase64String(x) : Convert.ToString(v, CultureInfo.InvariantCulture);
                yield return new XElement("p", new XAttribute("n", kv.Key), new XAttribute("t", t), text);
            }
        }

        private XElement WriteFolder(MAPIFolder f, string element)
        {
            XElement e = new XElement(element, new XAttribute("id", f.EntryID), new XAttribute("name", f.Name), new XAttribute("class", f.DefaultMessageClass));
            if (f.DefaultFolderType != null) e.Add(new XAttribute("default", f.DefaultFolderType.ToString()));
            foreach (UserDefinedProperty p in f.UserDefinedProperties.List) e.Add(new XElement("prop", new XAttribute("name", p.Name), new XAttribute("type", p.Type.ToString())));
            foreach (ViewField c in ((TableView)f.CurrentView).ViewFields.List) e.Add(new XElement("column", new XAttribute("schema", c.ViewXMLSchemaName), new XAttribute("label", c.ColumnFormat.Label ?? "")));
            foreach (OutlookItem i in f.Items.List)
            {
                XElement ie = new XElement("item", new XAttribute("class", i.MessageClass), WriteValues(i));
                if (i is MailItem m)
                {
                    foreach (Recipient r in m.Recipients.List) ie.Add(new XElement("recipient", new XAttribute("address", r.Address), new XAttribute("name", r.Name), new XAttribute("type", r.Type)));
                    foreach (Recipient r in m.ReplyRecipients.List) ie.Add(new XElement("recipient", new XAttribute("address", r.Address), new XAttribute("name", r.Name), new XAttribute("reply", true)));
                    foreach (Attachment a in m.Attachments.List) ie.Add(new XElement("attachment", WriteValues(a)));
                }
                foreach (UserProperty u in i.UserProperties.List) ie.Add(new XElement("user", new XAttribute("name", u.Name), new XAttribute("type", u.Type.ToString())));
                e.Add(ie);
            }
            foreach (MAPIFolder c in f.Folders.List) e.Add(WriteFolder(c, "folder"));
            return e;
        }

        internal void Save()
        {
            XElement r = new XElement("outlook", root.Attributes());
            foreach (Account a in NameSpace.Accounts) r.Add(new XElement("account", new XAttribute("smtp", a.SmtpAddress), new XAttribute("name", a.DisplayName ?? "")));
            foreach (MAPIFolder f in NameSpace.Folders.List) r.Add(WriteFolder(f, "store"));
            root = r;
            r.Save(FileName);
        }
    }

    internal static class ViewFieldExtensions
    {
        internal static ViewField WithLabel(this ViewField f, string label) { f.ColumnFormat.Label = label; return f; }
    }
}
