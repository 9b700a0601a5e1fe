using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration.Formula;

namespace Fennorix.Steps.Configuration
{
    /// <summary>
    /// Configuration of a formula step: the operations it runs in order, and the time zone its
    /// dates are read in.
    /// </summary>
    [Serializable]
    public class StepFormulaConfig : StepConfigBase
    {
        public StepFormulaConfig()
        {
            Operations = new List<Operation>();
        }

        public List<Operation> Operations { get; set; }

        public string TimeZone { get; set; }
    }
}
