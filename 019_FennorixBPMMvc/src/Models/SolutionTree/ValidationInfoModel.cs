namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The rule of a template validation: its expression and the message shown when it fails.
    /// </summary>
    public class ValidationInfoModel
    {
        public string Expression { get; set; }
        public string ErrorMessage { get; set; }
        public Qframework.Common.ClientScriptLanguage Language { get; set; }
        public string SourceCode { get; set; }
    }
}
