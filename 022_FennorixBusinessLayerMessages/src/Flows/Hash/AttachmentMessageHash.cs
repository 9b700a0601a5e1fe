/*
 * Holds an attachment's id, version, name and permissions as plain settable properties, marked
 * serializable so the values can be stored or sent as a unit. No value is checked or derived here.
 */
namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class AttachmentMessageHash {
        
        private System.Guid attachmentId;
        
        private int version;
        
        private string name;
        
        /// <summary>
        /// Kept as a raw int; this class gives its values no meaning and no range.
        /// </summary>
        private int permissions;
        
        public System.Guid AttachmentId {
            get {
                return attachmentId;
            }
            set {
                attachmentId = value;
            }
        }
        
        public int Version {
            get {
                return version;
            }
            set {
                version = value;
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
        
        public int Permissions {
            get {
                return permissions;
            }
            set {
                permissions = value;
            }
        }
    }
}
