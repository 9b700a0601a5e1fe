using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.Configuration.Scripting;
using Fennorix.Steps.RunTime.Scripting;
using Qframework.Common;

namespace Fennorix.Steps.RunTime.RemoteScripting
{
    /// <summary>
    /// Runs a script step's code for its host. The separate code-executer process of an
    /// installation is not part of this build: the script is compiled and run in the engine's
    /// process, through the same host calls that process makes.
    /// </summary>
    public static class ExternalCodeExecuterClient
    {
        public static void RunScriptCode(RunHost host, FlowThread thread, ThreadContext context, string code, ScriptingLanguage language, string scriptName)
        {
            host.CodeInfo = new ExecutionCodeInfo { Code = code, Language = language, ScriptName = scriptName };
            ExecutionCodeInfo info = host.GetExecutionCodeInfo();
            var script = (ICodeScript)Activator.CreateInstance(ScriptingCompiler.Compile(info.Code, info.Language, info.ScriptName));
            script.Initialize(host, context);
            script.Execute();
            script.WriteParameters();
            host.UpdateThreadContext(context);
        }
    }
}
