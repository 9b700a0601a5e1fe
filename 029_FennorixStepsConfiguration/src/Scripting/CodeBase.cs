namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// Base of the scripts a step runs: Initialize hands in the host services and the thread
    /// context the script code reads and writes.
    /// </summary>
    public abstract class CodeBase
    {
        protected IScriptHost Host { get; private set; }

        protected IThreadContext Context { get; private set; }

        public virtual void Initialize(IScriptHost host, IThreadContext context)
        {
            Host = host;
            Context = context;
        }

        protected Data GetParameterData(string paramName)
        {
            return Context.GetParameterData(paramName);
        }
    }
}
