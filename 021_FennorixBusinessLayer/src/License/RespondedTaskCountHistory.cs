/*
 * Pairs an integer count with a DateTime; both are freely settable.
 */
using System;
namespace Fennorix.BusinessLayer.License
{
    public class RespondedTaskCountHistory
    {
        public int Count { get; set; }

        public DateTime DateTime { get; set; }
    }
}
