/*
 * Holds one data item's state: its id, its group, whether it is an array, a line block string, its
 * scope, whether it can be edited, and its values as a list of strings. Every member is a plain
 * settable property, so nothing here keeps IsArray and the number of Values in step.
 */
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class DataMessageHash {
        
        private System.Guid dataId;
        
        private string groupName;
        
        private bool isArray;
        
        private string lineBlock;
        
        private Qframework.Common.ItemScope scope;
        
        private bool isEditable;
        
        /// <summary>
        /// Until Values is assigned this is null, so code reading it needs a null check.
        /// </summary>
        private System.Collections.Generic.List<string> values;
        
        public System.Guid DataId {
            get {
                return dataId;
            }
            set {
                dataId = value;
            }
        }
        
        public string GroupName {
            get {
                return groupName;
            }
            set {
                groupName = value;
            }
        }
        
        public bool IsArray {
            get {
                return isArray;
            }
            set {
                isArray = value;
            }
        }
        
        public string LineBlock {
            get {
                return lineBlock;
            }
            set {
                lineBlock = value;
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
        
        public System.Collections.Generic.List<string> Values {
            get {
                return values;
            }
            // Stores the caller's list reference, not a copy, so later changes to that list show
            // through this property.
            set {
                values = value;
            }
        }
    }
}
