using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// A field of a SharePoint list.
    /// </summary>
    [Serializable]
    public class FieldItemModel
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }
    }
}
