using System;
using System.Collections.Generic;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Scripting;

namespace Fennorix.Steps.RunTime.RemoteScripting
{
    /// <summary>
    /// The thread a script runs on, as the script sees it: its flow, its step and its parameters.
    /// </summary>
    [Serializable]
    public class ThreadContext : IThreadContext
    {
        public IFlowContext Flow { get; set; }

        public Guid FlowStepID { get; set; }

        /// <summary>
        /// The lists start empty so Find needs no null check; assigning null to them makes
        /// GetParameter or GetParameterData throw.
        /// </summary>
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();

        public List<ParameterMapping> MappedParameters { get; set; } = new List<ParameterMapping>();

        public Guid ThreadID { get; set; }

        public string ErrorLog { get; set; }

        public Parameter GetParameter(string paramName)
        {
            return Parameters.Find(p => p.Name == paramName);
        }

        public Data GetParameterData(string paramName)
        {
            var mapping = MappedParameters.Find(m => m.ParameterName == paramName);
            // Null when the parameter has no mapping or there is no flow; otherwise the flow's
            // data of the mapped id, which is itself null when missing.
            return mapping == null || Flow == null ? null : Flow.GetData(mapping.DataId);
        }
    }
}
