namespace Fennorix.BPM.Mvc.Site.Services
{
    /// <summary>
    /// The run-time's check of a script for what a shared installation does not let scripts reach,
    /// as the code editor reports it.
    /// </summary>
    public static class CodeAnalysisHelper
    {
        public static bool CheckPotentiallyDangerousCode(string code)
        {
            return Fennorix.Steps.RunTime.Scripting.CodeAnalysisHelper.CheckPotentiallyDangerousCode(code);
        }

        public static string GetErrorMessage(string code)
        {
            return "The code reaches the file system, processes, reflection, native code, the network or the registry, which scripts may not use here.";
        }
    }
}
