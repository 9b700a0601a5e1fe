using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.Services
{
    /// <summary>
    /// Compiles the code editor's script, and runs it when asked, inside a class whose
    /// GetParameterData gives the data items, roles and parameters the script may name. The errors
    /// and the output of the last compile stand for the request's thread.
    /// </summary>
    public static class CodeExecutionerHelper
    {
        /// <summary>
        /// ThreadStatic gives each thread its own errors and output, so read them on the thread
        /// that compiled.
        /// </summary>
        [ThreadStatic]
        private static List<CodeEditorError> errors;

        [ThreadStatic]
        private static string output;

        public static bool CompileScript(bool isTest, string sourceCode, ScriptingLanguage language, params List<string>[] items)
        {
            return Compile(isTest, "public void Run() {\n" + sourceCode + "\n}", "Run", language, items);
        }

        public static bool CompileEvaluationScript(bool isTest, string sourceCode, ScriptingLanguage language, params List<string>[] items)
        {
            // The body must return a bool, because it becomes Evaluate's body.
            return Compile(isTest, "public bool Evaluate() {\n" + sourceCode + "\n}", "Evaluate", language, items);
        }

        public static List<CodeEditorError> GetErrorList()
        {
            // Never null: before any compile on this thread it returns a new empty list.
            return errors ?? new List<CodeEditorError>();
        }

        public static string GetOutputMessage()
        {
            return output;
        }

        private static bool Compile(bool isTest, string member, string memberName, ScriptingLanguage language, List<string>[] items)
        {
            // Each compile resets this thread's errors and output, so a failed compile never
            // leaves the previous run's output behind.
            errors = new List<CodeEditorError>();
            output = null;
            // Names from the non-null lists become C# string literals. Backslashes are escaped
            // before quotes, or the backslash added for a quote would be doubled: a"b becomes
            // "a\"b". Distinct is needed because ToDictionary throws on a repeated key.
            var names = items.Where(i => i != null).SelectMany(i => i).Distinct().Select(n => "\"" + n.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            // GetParameterData throws KeyNotFoundException at run time for any name not passed in
            // items.
            string code = "using System;\nusing System.Collections.Generic;\nusing System.Linq;\npublic class Script {\n"
                + "public class ParameterData { public object Value { get; set; } }\n"
                + "private readonly Dictionary<string, ParameterData> data = new[] { " + string.Join(", ", names) + " }.ToDictionary(n => n, n => new ParameterData());\n"
                + "public ParameterData GetParameterData(string name) { return data[name]; }\n"
                + member + "\n}";
            // Any language other than VB compiles as C#.
            using (CodeDomProvider provider = CodeDomProvider.CreateProvider(language == ScriptingLanguage.VB ? "VisualBasic" : "CSharp"))
            {
                // Only System.dll and System.Core.dll are referenced. The assembly stays in
                // memory.
                CompilerResults results = provider.CompileAssemblyFromSource(new CompilerParameters(new[] { "System.dll", "System.Core.dll" }) { GenerateInMemory = true }, code);
                errors = results.Errors.Cast<CompilerError>().Select(e => new CodeEditorError(e.ErrorText, Math.Max(0, e.Line - 5), e.Column, e.IsWarning)).ToList();
                // Warnings alone don't fail the compile; they stay in the error list.
                if (errors.Any(e => !e.IsWarning))
                    return false;
                // Only a test compile runs the script; otherwise success is decided by the compile
                // alone.
                if (isTest)
                    output = Run(results.CompiledAssembly.GetType("Script"), memberName);
                return true;
            }
        }

        private static string Run(Type script, string memberName)
        {
            var writer = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(writer);
            try
            {
                // A script that throws surfaces as a TargetInvocationException from Invoke and
                // leaves this method. Console output is still restored by the finally block.
                object result = script.GetMethod(memberName).Invoke(Activator.CreateInstance(script), null);
                // Printed text comes first, then the return value: Console.Write("hi") and
                // returning true gives "hiTrue". Run returns nothing, so it adds only the printed
                // text.
                return writer + (result == null ? string.Empty : result.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        /// <summary>
        /// One compiler diagnostic with its shifted line; it cannot be changed once built.
        /// </summary>
        public class CodeEditorError
        {
            public CodeEditorError(string message, int line, int column, bool isWarning)
            {
                Message = message;
                Line = line;
                Column = column;
                IsWarning = isWarning;
            }

            public string Message { get; }
            public int Line { get; }
            public int Column { get; }
            public bool IsWarning { get; }
        }
    }
}
