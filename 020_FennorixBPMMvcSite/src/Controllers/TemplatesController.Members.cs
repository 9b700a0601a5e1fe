using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Newtonsoft.Json;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// The names the templates designer's actions share: the posted keys and the partial views of its
    /// panels and tabs.
    /// </summary>
    public partial class TemplatesController : BPMController
    {
        private const string _MODEL = Keys.Model;
        private const string _PANEL_PARTIALVIEW_NAME = PartialViews.Panel;
        private const string _TAB_PARTIALVIEW_NAME = PartialViews.Tab;
        private const string _TEMPLATE_EVENT_HANDLERS = "eventHandlers";

        /// <summary>
        /// The form and query keys the designer's scripts post.
        /// </summary>
        public static class Keys
        {
            public const string Model = ControllersHelper.DefaultModelName;
            public const string Roles = "roles";
        }

        public static class PartialViews
        {
            public const string Panel = "~/Views/Shared/_Panel.cshtml";
            public const string Tab = "~/Views/Shared/_Tab.cshtml";
        }

        /// <summary>
        /// The list of <typeparamref name="T"/> posted as JSON under <paramref name="name"/>; null when none was.
        /// </summary>
        private List<T> GetList<T>(string name = ControllersHelper.CollectionName)
        {
            return this.Deserialize<List<T>>(name, TypeNameHandling.None);
        }

        /// <summary>
        /// Every template of the package tree with its data and roles.
        /// </summary>
        private Task<List<TemplateModel>> GetTemplatesAsync()
        {
            return BackendActions.GetTemplatesAsync();
        }

        /// <summary>
        /// The faults the item panels' actions raise.
        /// </summary>
        public static class Exception
        {
            /// <summary>
            /// A posted item that did not bind.
            /// </summary>
            public class ValueIsNullOrEmptyException : System.Exception
            {
            }
        }
    }
}
