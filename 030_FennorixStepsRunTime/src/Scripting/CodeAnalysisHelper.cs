using System.Text.RegularExpressions;

namespace Fennorix.Steps.RunTime.Scripting
{
    /// <summary>
    /// Looks at a script's source for what a shared installation does not let scripts reach: the
    /// file system, processes, reflection, native code, the network and the registry.
    /// </summary>
    public static class CodeAnalysisHelper
    {
        private static readonly Regex DangerousNames = new Regex(@"\b(System\.IO|System\.Diagnostics|System\.Reflection|System\.Runtime\.InteropServices|System\.Net|System\.Threading|Microsoft\.Win32|AppDomain|Assembly|DllImport|Activator|Environment)\b", RegexOptions.Compiled);

        public static bool CheckPotentiallyDangerousCode(string code)
        {
            return !string.IsNullOrEmpty(code) && DangerousNames.IsMatch(code);
        }
    }
}
