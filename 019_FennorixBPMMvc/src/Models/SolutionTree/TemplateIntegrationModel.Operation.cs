namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateIntegrationModel
    {
        /// <summary>
        /// The operation the integration runs, with the components it reads and fills.
        /// </summary>
        public TemplateIntegrationOperationModel Operation { get; set; } = new TemplateIntegrationOperationModel();
    }
}
