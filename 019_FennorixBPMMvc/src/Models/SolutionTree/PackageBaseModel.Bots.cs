using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class PackageBaseModel
    {
        /// <summary>
        /// Both lists start empty, so callers can add items without a null check.
        /// </summary>
        public List<BotModel> Bots { get; set; } = new List<BotModel>();

        public List<TemplateIntegrationModel> Integrations { get; set; } = new List<TemplateIntegrationModel>();
    }
}
