using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// The step classes of the platform, read once from the back end.
    /// </summary>
    public class StepsDesigner
    {
        private static readonly Lazy<StepsDesigner> instance = new Lazy<StepsDesigner>(() => new StepsDesigner());

        private readonly List<TemplateStepClassResponse.TemplateClass> stepClasses;

        private StepsDesigner()
        {
            stepClasses = SessionManagerHelper.GetSessionManager<FennorixSessionManager>().Connector
                .Get<TemplateStepClassResponse>("GetStepClasses").StepClasses;
        }

        public static StepsDesigner Instance => instance.Value;

        /// <summary>
        /// The step class of the id; an unknown id is a class that is neither start nor end.
        /// </summary>
        public TemplateStepClassResponse.TemplateClass GetStepClass(Guid stepClassId)
        {
            return stepClasses.FirstOrDefault(c => c.TemplateStepClassId == stepClassId)
                ?? new TemplateStepClassResponse.TemplateClass { TemplateStepClassId = stepClassId };
        }
    }
}
