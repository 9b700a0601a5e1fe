using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A named band of KPI values, from Bottom to Top, drawn in Color; an open end is null.
    /// </summary>
    [Serializable]
    public class RangeMessage
    {
        public string Name { get; set; }

        public decimal? Bottom { get; set; }

        public decimal? Top { get; set; }

        public string Color { get; set; }
    }
}
