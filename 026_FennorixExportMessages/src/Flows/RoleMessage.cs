/*
 * Describes a role by identifier, name and multi-user flag, and nests its members as an array of
 * TemplateRoleMemberMessage records so the whole role serializes together.
 */
using System;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class RoleMessage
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
        /// <summary>
        /// Nothing here ties this flag to the number of entries in Members.
        /// </summary>
        public bool IsMultiUser
        {
            get { return isMultiUser; }
            set { isMultiUser = value; }
        }
        private bool isMultiUser;
        public TemplateRoleMemberMessage[] Members
        {
            get { return members; }
            set { members = value; }
        }
        private TemplateRoleMemberMessage[] members;
    }
}
