using System;

namespace Fennorix.Steps.RunTime.RemoteScripting
{
    /// <summary>
    /// What a remote script host needs to run a script: the code, its language and its name.
    /// </summary>
    [Serializable]
    public class ExecutionCodeInfo
    {
        public string Code { get; set; }

        public Qframework.Common.ScriptingLanguage Language { get; set; }

        public string ScriptName { get; set; }
    }
}
