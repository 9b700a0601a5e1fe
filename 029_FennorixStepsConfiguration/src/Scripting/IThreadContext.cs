/*
 * Per-thread script context: links to the owning flow and to step and thread Guids, holds settable
 * parameter and mapping lists, looks up parameters by name, and exposes an error log.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Steps.Configuration.Scripting
{
    public interface IThreadContext
    {
        IFlowContext Flow { get; }
        Guid FlowStepID { get; }
        List<Parameter> Parameters { get; set; }
        List<ParameterMapping> MappedParameters { get; set; }
        Guid ThreadID { get; }
        Parameter GetParameter(string paramName);
        Data GetParameterData(string paramName);
        string ErrorLog { get; }
    }
}
