/*
 * Holds the settings of a step that runs a list of formula operations, with an optional time zone
 * and a connector to follow on error.
 */
using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Formula;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class FormulaTaskConfiguration : StepConfigBase
    {
        public FormulaTaskConfiguration()
        {
            Operations = new List<Operation>();
        }

        public string ErrorConnector { get; set; }
        public List<Operation> Operations { get; set; }
        public string TimeZone { get; set; }
    }
}
