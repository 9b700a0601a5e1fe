/*
 * Receives a script host and thread context; Evaluate yields a boolean.
 */
namespace Fennorix.Steps.Configuration.Scripting
{
    public interface ICodeEvaluationScript
    {
        void Initialize(IScriptHost host, IThreadContext context);
        bool Evaluate();
    }
}
