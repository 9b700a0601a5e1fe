namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateWorkletModel
    {
        /// <summary>
        /// Only ever sets IsReadOnly to true; nothing here clears it.
        /// </summary>
        public void SetReadOnlyMode()
        {
            IsReadOnly = true;
        }
    }
}
