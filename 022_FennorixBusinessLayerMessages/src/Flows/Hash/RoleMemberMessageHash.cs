/*
 * Holds one role member: its id, name and member type, as plain serializable properties. Lists of
 * these fill RoleMessageHash.Members.
 */
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class RoleMemberMessageHash {
        
        private System.Guid id;
        
        private string name;
        
        private Qframework.Common.TemplateRoleMemberType type;
        
        public System.Guid Id {
            get {
                return id;
            }
            set {
                id = value;
            }
        }
        
        public string Name {
            get {
                return name;
            }
            set {
                name = value;
            }
        }
        
        /// <summary>
        /// Holds the enum's zero value when never set, and this class does not check that a value
        /// is a defined member.
        /// </summary>
        public Qframework.Common.TemplateRoleMemberType Type {
            get {
                return type;
            }
            set {
                type = value;
            }
        }
    }
}
