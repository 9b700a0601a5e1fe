// Stand-in for IIS's ADSI provider (System.DirectoryServices over IIS://): entries, their children
// and properties are kept in IisHost.xml; invoked methods are recorded there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IisHost;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        private readonly string path;

        public DirectoryEntry(string path)
        {
            this.path = path;
        }

        internal XElement Element => IisStore.Root.Elements("entry").FirstOrDefault(e => (string)e.Attribute("path") == path);

        public string Name => path.Substring(path.LastIndexOf('/') + 1);

        public string SchemaClassName => (string)Element?.Attribute("class");

        public DirectoryEntries Children => new DirectoryEntries(path);

        public PropertyCollection Properties => new PropertyCollection(this);

        internal XElement CreateElement()
        {
            XElement element = Element;
            if (element == null)
            {
                element = new XElement("entry", new XAttribute("path", path));
                IisStore.Root.Add(element);
            }
            return element;
        }

        public object Invoke(string methodName, params object[] args)
        {
            // Here the method is only recorded and null returned, while the real entry calls it
            // through ADSI.
            CreateElement().Add(new XElement("invoke", new XAttribute("method", methodName), args.Select(a => new XElement("arg", Convert.ToString(a)))));
            return null;
        }

        public void CommitChanges()
        {
            IisStore.Save();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly string parentPath;

        internal DirectoryEntries(string parentPath)
        {
            this.parentPath = parentPath;
        }

        public DirectoryEntry Add(string name, string schemaClassName)
        {
            var entry = new DirectoryEntry(parentPath + "/" + name);
            entry.CreateElement().SetAttributeValue("class", schemaClassName);
            return entry;
        }

        public IEnumerator GetEnumerator()
        {
            return IisStore.Root.Elements("entry").Select(e => (string)e.Attribute("path"))
                .Where(p => p.StartsWith(parentPath + "/") && p.IndexOf('/', parentPath.Length + 1) < 0)
                .Select(p => new DirectoryEntry(p)).ToList().GetEnumerator();
        }
    }

    public class PropertyCollection
    {
        private readonly DirectoryEntry entry;

        internal PropertyCollection(DirectoryEntry entry)
        {
            this.entry = entry;
        }

        public PropertyValueCollection this[string propertyName] => new PropertyValueCollection(entry, propertyName);
    }

    /// <summary>
    /// One value per property: index 0 and Value are the same.
    /// </summary>
    public class PropertyValueCollection
    {
        private readonly DirectoryEntry entry;
        private readonly string name;

        internal PropertyValueCollection(DirectoryEntry entry, string name)
        {
            this.entry = entry;
            this.name = name;
        }

        public object Value
        {
            get { return (string)entry.Element?.Elements("property").FirstOrDefault(p => (string)p.Attribute("name") == name)?.Attribute("value"); }
            set
            {
                // Here the value lands in the shared store at once and other entries see it. A
                // real entry holds it until CommitChanges.
                XElement element = entry.CreateElement();
                element.Elements("property").Where(p => (string)p.Attribute("name") == name).Remove();
                element.Add(new XElement("property", new XAttribute("name", name), new XAttribute("value", Convert.ToString(value))));
            }
        }

        public object this[int index]
        {
            get { return Value; }
            set { Value = value; }
        }
    }
}
