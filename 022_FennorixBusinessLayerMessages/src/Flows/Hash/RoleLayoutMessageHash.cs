/*
 * Holds layout details for one role: its label, id and tool tip, as plain serializable properties
 * with no checks. Lists of these make up the Roles side of LayoutMessageHash.
 */
namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class RoleLayoutMessageHash {
        
        private string label;
        
        private System.Guid roleId;
        
        private string toolTip;
        
        public string Label {
            get {
                return label;
            }
            set {
                label = value;
            }
        }
        
        /// <summary>
        /// Guid.Empty until set.
        /// </summary>
        public System.Guid RoleId {
            get {
                return roleId;
            }
            set {
                roleId = value;
            }
        }
        
        public string ToolTip {
            get {
                return toolTip;
            }
            set {
                toolTip = value;
            }
        }
    }
}
