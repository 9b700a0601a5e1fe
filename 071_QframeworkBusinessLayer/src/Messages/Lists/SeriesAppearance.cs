using System;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// A column drawn as a chart series (a measure or a dimension), with its caption and color.
    /// </summary>
    [Serializable]
    public class SeriesAppearance : ColumnDescriptionBase
    {
        public SeriesAppearance()
        {
        }

        public SeriesAppearance(string id) : base(id)
        {
        }

        public string Name { get; set; }

        public string Color { get; set; }
    }
}
