/*
 * Holds a role's identity, descriptive fields and list of operations, and works out whether it
 * needs saving. Only the id and the operations go into XML; the other fields are ignored by the
 * serializer. Change tracking combines three signals: the deletion flag, a change in the operation
 * count since the list was last assigned, and any operation reporting itself modified.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using Qframework.Common;
using Qframework.Common.Forms;

namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    [Serializable]
    [DebuggerDisplay("Name = {Name}")]
    public class SecurityRole : IIdentifiable
    {
        /// <summary>
        /// Count recorded when the list is assigned, used as the baseline for detecting added or
        /// removed operations.
        /// </summary>
        private int _initialSecurityOperationsCount;
        private List<SecurityOperation> _securityOperations = new List<SecurityOperation>();

        public SecurityRole()
        {
        }

        public SecurityRole(Guid id)
        {
            this.Id = id;
        }

        [XmlAttribute]
        public Guid Id { get; set; }

        [XmlIgnore]
        public bool DeleteInBackend { get; set; }

        [XmlIgnore]
        public string Name { get; set; }

        [XmlIgnore]
        public string Description { get; set; }

        [XmlIgnore]
        public bool IsEnabled { get; set; }

        [XmlIgnore]
        public SecurityRoleType Type { get; set; }

        public List<SecurityOperation> SecurityOperations
        {
            get
            {
                return _securityOperations;
            }

            // Assigning a new list resets the baseline, so replacing the list is never counted as
            // a change by itself; a null value throws here when Count is read.
            set
            {
                _securityOperations = value;
                _initialSecurityOperationsCount = _securityOperations.Count;
            }
        }

        /// <summary>
        /// For example, after a list of 3 unmodified operations is assigned, removing one gives 2
        /// != 3 and returns true; swapping one for a new SecurityOperation keeps the count but the
        /// new object reports modified.
        /// </summary>
        [XmlIgnore]
        public bool IsModified => DeleteInBackend || _initialSecurityOperationsCount != _securityOperations.Count || AreSecurityOperationsModified();

        /// <summary>
        /// Stops at the first modified operation; an empty list yields false.
        /// </summary>
        private bool AreSecurityOperationsModified() {
            foreach (var securityOperation in _securityOperations) {
                if (securityOperation.IsModified) {
                    return true;
                }
            }

            return false;
        }
    }
}
