/*
 * Holds one role's state: its id, whether it allows several users, its members, its scope and
 * whether it can be edited. All are plain settable properties, so a new instance has RoleId
 * Guid.Empty, both flags false and Members null.
 */
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class RoleMessageHash {
        
        private System.Guid roleId;
        
        /// <summary>
        /// Nothing here checks this flag against the number of Members.
        /// </summary>
        private bool isMultiUser;
        
        private System.Collections.Generic.List<RoleMemberMessageHash> members;
        
        private Qframework.Common.ItemScope scope;
        
        private bool isEditable;
        
        public System.Guid RoleId {
            get {
                return roleId;
            }
            set {
                roleId = value;
            }
        }
        
        public bool IsMultiUser {
            get {
                return isMultiUser;
            }
            set {
                isMultiUser = value;
            }
        }
        
        public System.Collections.Generic.List<RoleMemberMessageHash> Members {
            get {
                return members;
            }
            // Stores the caller's list reference, so later changes to that list show here.
            set {
                members = value;
            }
        }
        
        public Qframework.Common.ItemScope Scope {
            get {
                return scope;
            }
            set {
                scope = value;
            }
        }
        
        public bool IsEditable {
            get {
                return isEditable;
            }
            set {
                isEditable = value;
            }
        }
    }
}
