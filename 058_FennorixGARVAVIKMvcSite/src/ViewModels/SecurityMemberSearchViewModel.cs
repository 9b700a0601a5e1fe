/*
 * Holds a security member's name, Guid id, SecurityMemberType and parent node ids as plain get/set
 * properties with no validation.
 */
using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public class SecurityMemberSearchViewModel
    {
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private Guid id;

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// ParentNodesIds starts as null and is never created here, so callers must assign a list
        /// before adding to it.
        /// </summary>
        private List<Guid> parentNodesIds;

        public List<Guid> ParentNodesIds
        {
            get { return parentNodesIds; }
            set { parentNodesIds = value; }
        }

        private SecurityMemberType type;

        public SecurityMemberType Type
        {
            get { return type; }
            set { type = value; }
        }
    }
}
