/*
 * Describes one member of a template role by identifier, name, description and a member type from
 * Qframework.Common; it is the element type of RoleMessage.Members.
 */
using System;
using Qframework.Common;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class TemplateRoleMemberMessage
    {
        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }
        private Guid id;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string description;
        /// <summary>
        /// The type is stored as given, with no check against the other fields.
        /// </summary>
        public TemplateRoleMemberType Type
        {
            get { return type; }
            set { type = value; }
        }
        private TemplateRoleMemberType type;
    }
}
