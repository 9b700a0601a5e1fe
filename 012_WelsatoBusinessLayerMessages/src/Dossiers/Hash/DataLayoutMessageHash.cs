/*
 * Serializable layout record for one data item, keyed by DataId and carrying its group name, label
 * and tooltip.
 */
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers.Hash
{
    [Serializable]
    public class DataLayoutMessageHash
    {
        public Guid DataId { get; set; }
        
        public string GroupName { get; set; }
        
        public string Label { get; set; }
        
        public string ToolTip { get; set; }
    }
}
