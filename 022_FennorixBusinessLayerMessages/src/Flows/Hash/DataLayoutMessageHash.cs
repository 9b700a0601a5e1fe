/*
 * Holds layout details for one data item: its id, group name, label and tool tip, as plain
 * serializable properties with no checks. Lists of these make up the Data side of
 * LayoutMessageHash.
 */
namespace Fennorix.BusinessLayer.Messages.Flows.Hash {
    [System.Serializable()]
    public class DataLayoutMessageHash {
        
        private System.Guid dataId;
        
        private string groupName;
        
        private string label;
        
        private string toolTip;
        
        /// <summary>
        /// Guid.Empty until set, since nothing here requires a real id.
        /// </summary>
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
        
        public string Label {
            get {
                return label;
            }
            set {
                label = value;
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
