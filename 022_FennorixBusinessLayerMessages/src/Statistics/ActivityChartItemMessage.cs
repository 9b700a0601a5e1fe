using System;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class ActivityChartItemMessage
    {
        /// <summary>
        /// C# lets a property share the name of its type, as DateTime does here.
        /// </summary>
        public DateTime DateTime { get; set; }
        public int Value { get; set; }
    }
}
