/*
 * Groups layout details into one list for data items and one for roles, both plain settable
 * properties. Each list is null until assigned, and the setters keep the caller's reference rather
 * than a copy.
 */
namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class LayoutMessageHash {
        
        private System.Collections.Generic.List<DataLayoutMessageHash> data;
        
        private System.Collections.Generic.List<RoleLayoutMessageHash> roles;
        
        public System.Collections.Generic.List<DataLayoutMessageHash> Data {
            get {
                return data;
            }
            set {
                data = value;
            }
        }
        
        public System.Collections.Generic.List<RoleLayoutMessageHash> Roles {
            get {
                return roles;
            }
            set {
                roles = value;
            }
        }
    }
}
