using System;
using System.Collections.Generic;
using System.Xml;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// The scope of a step or a form as its scope XML gives it: how each data item and role is shown,
    /// and whether attachments may be added and how many are required.
    /// </summary>
    public class TemplateInteractionScope
    {
        public TemplateInteractionScope(string xml)
        {
            Xml = xml;
            if (string.IsNullOrEmpty(xml))
                return;
            var document = new XmlDocument();
            document.LoadXml(xml);
            DataScope = Items(document.SelectNodes("/*/DataScope/*"));
            RolesScope = Items(document.SelectNodes("/*/RoleScope/*"));
            XmlNode attachments = document.SelectSingleNode("/*/AttachmentsConfiguration");
            if (attachments != null)
            {
                AttachmentScope.AddAllowed = attachments["AddAllowed"] != null && XmlConvert.ToBoolean(attachments["AddAllowed"].InnerText);
                AttachmentScope.MinAttachmentCount = attachments["MinAttachmentCount"] == null ? 0 : XmlConvert.ToInt32(attachments["MinAttachmentCount"].InnerText);
            }
        }

        /// <summary>
        /// The scope XML the scope was read from.
        /// </summary>
        public string Xml { get; private set; }

        public List<ScopedItem> DataScope { get; private set; } = new List<ScopedItem>();

        public List<ScopedItem> RolesScope { get; private set; } = new List<ScopedItem>();

        public AttachmentScopeSettings AttachmentScope { get; private set; } = new AttachmentScopeSettings();

        public static implicit operator TemplateInteractionScope(string xml)
        {
            return xml == null ? null : new TemplateInteractionScope(xml);
        }

        /// <summary>
        /// The items of a scope list; a scope name no <see cref="ItemScope"/> has is read as Missing.
        /// </summary>
        private static List<ScopedItem> Items(XmlNodeList nodes)
        {
            var items = new List<ScopedItem>();
            foreach (XmlNode node in nodes)
            {
                ItemScope scope;
                Enum.TryParse(node["Scope"] == null ? null : node["Scope"].InnerText, out scope);
                items.Add(new ScopedItem { Scope = scope });
            }
            return items;
        }

        public class ScopedItem
        {
            public ItemScope Scope { get; set; }
        }

        public class AttachmentScopeSettings
        {
            public bool AddAllowed { get; set; }

            public int MinAttachmentCount { get; set; }
        }
    }
}
