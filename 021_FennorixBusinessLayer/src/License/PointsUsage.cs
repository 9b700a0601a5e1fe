/*
 * Pairs a decimal points amount with a single DateTime value.
 */
using System;
namespace Fennorix.BusinessLayer.License
{
    public class PointsUsage
    {
        public decimal Points { get; set; }

        public DateTime DateTime { get; set; }
    }
}
