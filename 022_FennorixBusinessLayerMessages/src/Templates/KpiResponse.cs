/*
 * Holds a computed KPI result: a decimal value with a color and range name. These are plain
 * settable fields with no checks, so Color and RangeName stay null unless set.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class KpiResponse
    {
        private decimal _value;
        private string _color;
        private string _rangeName;

        public decimal Value
        {
            get => _value;
            set => _value = value;
        }

        public string Color
        {
            get => _color;
            set => _color = value;
        }

        public string RangeName
        {
            get => _rangeName;
            set => _rangeName = value;
        }
    }
}
