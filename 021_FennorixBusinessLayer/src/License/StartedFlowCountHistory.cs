/*
 * Pairs an integer count with a DateTime in a plain settable record.
 */
using System;
namespace Fennorix.BusinessLayer.License
{
    public class StartedFlowCountHistory
    {
        public int Count { get; set; }

        public DateTime DateTime { get; set; }
    }
}
