/*
 * Holds the settings of a step that runs script code in a chosen language, with a connector to
 * follow on error.
 */
using System;
using Fennorix.Steps.Configuration;
using Qframework.Common;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class ScriptTaskConfiguration : StepConfigBase
    {
        public ScriptTaskConfiguration()
        {
            ErrorConnector = String.Empty;
            Code = String.Empty;
            // Language starts as NotSpecified rather than as any real language.
            Language = ScriptingLanguage.NotSpecified;
        }

        public string ErrorConnector { get; set; }
        public string Code { get; set; }
        public ScriptingLanguage Language { get; set; }
    }
}
