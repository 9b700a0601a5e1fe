using System.Collections.Generic;
using Fennorix.BPM.Mvc.Site.Services;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The code editor's answer to a compile or a run: whether it succeeded, its errors and output.
    /// </summary>
    public class CodeEditorViewModel
    {
        public bool Success { get; set; }
        public List<CodeExecutionerHelper.CodeEditorError> ErrorList { get; set; }
        public string Output { get; set; }
    }
}
