/*
 * Holds attachment scope settings: the access level, whether adding is allowed, and four filter
 * strings for adding, deleting, editing and showing documents. All are plain settable properties
 * with no checks, so an unset instance has AddAllowed false, every filter null and Accessibility
 * at the enum's zero value.
 */
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class AttachmentMessageScopeHash {
        
        private Qframework.Common.AttachAccess accessibility;
        
        /// <summary>
        /// Stored apart from AddDocumentsFilter; nothing in this class ties the flag to that
        /// filter.
        /// </summary>
        private bool addAllowed;
        
        /// <summary>
        /// This and the other three filter strings are kept as given; their format is neither
        /// parsed nor checked here.
        /// </summary>
        private string addDocumentsFilter;
        
        private string deleteDocumentsFilter;
        
        private string editDocumentsFilter;
        
        private string showDocumentsFilter;
        
        public Qframework.Common.AttachAccess Accessibility {
            get {
                return accessibility;
            }
            set {
                accessibility = value;
            }
        }
        
        public bool AddAllowed {
            get {
                return addAllowed;
            }
            set {
                addAllowed = value;
            }
        }
        
        public string AddDocumentsFilter {
            get {
                return addDocumentsFilter;
            }
            set {
                addDocumentsFilter = value;
            }
        }
        
        public string DeleteDocumentsFilter {
            get {
                return deleteDocumentsFilter;
            }
            set {
                deleteDocumentsFilter = value;
            }
        }
        
        public string EditDocumentsFilter {
            get {
                return editDocumentsFilter;
            }
            set {
                editDocumentsFilter = value;
            }
        }
        
        public string ShowDocumentsFilter {
            get {
                return showDocumentsFilter;
            }
            set {
                showDocumentsFilter = value;
            }
        }
    }
}
