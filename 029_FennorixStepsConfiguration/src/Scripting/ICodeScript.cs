/*
 * An executable script takes a host and thread context, runs, writes parameters, and reports an
 * instance limit and which parameters map to application data.
 */
namespace Fennorix.Steps.Configuration.Scripting
{
    public interface ICodeScript
    {
        void Initialize(IScriptHost host, IThreadContext context);
        void Execute();
        int GetMaximumInstanceCount();
        void WriteParameters();
        bool IsParameterMappedToApplicationData(string parameterName);
    }
}
