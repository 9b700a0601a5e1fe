using System;
using Qframework.BackEnd.Messages;
using Welsato.BusinessLayer.Messages.Security;
using Welsato.Common;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// Wraps a SectionMessage so the log sees the parent section as SectionId; every member except
    /// Section throws NullReferenceException until Section is set.
    /// </summary>
    [Serializable]
    public class SectionMessageLogParent : BaseRequestWithSession, ILoggeable
    {
        /// <summary>
        /// Gets or sets the section.
        /// </summary>
        /// <value>
        /// The section.
        /// </value>
        public SectionMessage Section { get; set; }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid Id
        {
            get 
            {
                return Section.Id;
            }
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        /// <value>
        /// The type of the item.
        /// </value>
        public DesignerItemType ItemType
        {
            get 
            { 
                return DesignerItemType.Section; 
            }
        }

        /// <summary>
        /// Gets the section identifier.
        /// </summary>
        /// <value>
        /// The section identifier.
        /// </value>
        public Guid SectionId 
        { 
            // The parent section id, not the section's own id, so an entry for this wrapper is
            // filed under the parent.
            get 
            {
                return Section.ParentSectionId;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is new.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is new; otherwise, <c>false</c>.
        /// </value>
        public bool IsNew 
        { 
            get 
            { 
                return Section.IsNew; 
            }
            // Writes through to the wrapped section, so the change is visible on Section.
            set 
            { 
                Section.IsNew = value; 
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return Section.Name;
            }
            set
            {
                Section.Name = value;
            }
        }
    }
}
