/*
 * Subclasses supply Evaluate; CodeBase must provide the interface's Initialize.
 */
namespace Fennorix.Steps.Configuration.Scripting
{
    public abstract class CodeEvaluationScriptBase : CodeBase, ICodeEvaluationScript
    {
        public abstract bool Evaluate();
    }
}
