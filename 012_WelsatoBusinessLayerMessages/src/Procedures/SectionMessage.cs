/*
 * Describes a section in a tree, with a parent id, child sections and permissions. It implements
 * ILoggeable and reports a fixed Section item type, and its own Id as its SectionId.
 */
using System;
using System.Collections.Generic;

using Qframework.BackEnd.Messages;

using Welsato.BusinessLayer.Messages.Security;
using Welsato.Common;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class SectionMessage : BaseRequestWithSession, ILoggeable
    {
        /// <summary>
        /// A fixed, shared identifier for the root section.
        /// </summary>
        public static readonly Guid RootSectionId = new Guid("6b81b2da-fb7b-4119-a2d1-e2437cae4a24");

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid ParentSectionId { get; set; }

        public List<SectionMessage> Subsections { get; set; }

        public List<SecurityPermissionMessage> Permissions { get; set; }

        public Welsato.Common.DesignerItemType ItemType
        {
            get
            {
                return Welsato.Common.DesignerItemType.Section;
            }
        }

        /// <summary>
        /// Returns the section's own Id rather than ParentSectionId, so a section reports itself as
        /// its section.
        /// </summary>
        public Guid SectionId
        {
            get
            {
                return this.Id;
            }
        }

        public bool IsNew { get; set; }
    }
}
