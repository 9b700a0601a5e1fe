using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    [Serializable]
    public class ListDataItemModel
    {
        public string Id { get; set; }

        public string Description { get; set; }
    }
}
