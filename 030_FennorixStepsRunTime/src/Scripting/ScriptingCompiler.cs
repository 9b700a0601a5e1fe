using System;
using System.CodeDom.Compiler;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.Configuration.Scripting;
using Fennorix.Steps.RunTime.RemoteScripting;
using Qframework.Common;
using Qframework.Common.Exceptions;

namespace Fennorix.Steps.RunTime.Scripting
{
    /// <summary>
    /// Compiles the scripts of the script steps (C# or Visual Basic, with the runtime's CodeDOM
    /// compiler) against the scripting contracts, and gives a thread's context to run them on.
    /// </summary>
    public static class ScriptingCompiler
    {
        public static ThreadContext GetContext(FlowThread thread, Guid tenantId)
        {
            return new ThreadContext { Flow = new FlowContext(thread.Flow), FlowStepID = thread.CurrentStep.Id, ThreadID = thread.Id };
        }

        /// <summary>
        /// The script's class: the one type of its source that implements ICodeScript.
        /// </summary>
        public static Type Compile(string code, ScriptingLanguage language, string scriptName)
        {
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider(language == ScriptingLanguage.VB ? "VisualBasic" : "CSharp"))
            {
                var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", typeof(ICodeScript).Assembly.Location }) { GenerateInMemory = true, OutputAssembly = null };
                CompilerResults results = provider.CompileAssemblyFromSource(parameters, code);
                var errors = results.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).ToList();
                if (errors.Count > 0)
                    throw new FunctionalException(scriptName + ": " + string.Join(Environment.NewLine, errors.Select(e => "(" + e.Line + "," + e.Column + ") " + e.ErrorText)));
                Type type = results.CompiledAssembly.GetTypes().FirstOrDefault(t => typeof(ICodeScript).IsAssignableFrom(t) && !t.IsAbstract);
                if (type == null)
                    throw new FunctionalException(scriptName + ": " + typeof(ICodeScript).FullName);
                return type;
            }
        }
    }
}
