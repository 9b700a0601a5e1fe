using System.Collections.Generic;
using Qframework.Web.Mvc;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// The views the item panels and list tabs of the templates designer render.
    /// </summary>
    public partial class TemplatesController
    {
        private const string _emptyView = PartialViews.Tab;

        public static class Panels
        {
            public const string TemplateIntegrationOperationPanel = PartialViews.Panel;
        }

        public static class Tabs
        {
            public const string TemplateParameterListTab = PartialViews.Tab;
        }

        /// <summary>
        /// The item posted under the model's key.
        /// </summary>
        private T Deserialize<T>()
        {
            return this.Deserialize<T>(Keys.Model);
        }

        /// <summary>
        /// The template parameters the page posts, as the parameter panels read them.
        /// </summary>
        private List<TemplateParameterModel> OperatorId()
        {
            return GetList<TemplateParameterModel>();
        }
    }
}
