/*
 * Holds the settings of an embedded sub-process shape: its size, whether it is expanded, and
 * constant names for its enter and exit connectors.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class SubProcessConfiguration : StepConfigBase
    {
        public const string EnterConnector = "_EnterSubProcess";
        public const string ExitConnector = "_ExitSubProcess";

        public float Width { get; set; }
        public float Height { get; set; }
        public bool IsExpanded { get; set; }
    }
}
