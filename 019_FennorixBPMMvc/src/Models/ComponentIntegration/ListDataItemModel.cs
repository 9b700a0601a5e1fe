using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// One key and value pair of a list data source.
    /// </summary>
    [Serializable]
    public class ListDataItemModel
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
