/*
 * Serves the templates gallery pane. Simple template patterns are read from the package actions,
 * the Sample category is dropped, the rest are sorted by visibility order and rendered into a
 * fixed partial view.
 */
using System.Linq;
using Fennorix.BPM.Mvc.Base;
using Fennorix.BPM.Mvc.Site.Handlers;
using Fennorix.Common;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// Templates gallery controller
    /// </summary>
    public class TemplatesGalleryController : BPMController
    {
        private readonly string _templatesGalleryView = "~/Views/Templates/_TemplatesGalleryPane.cshtml";
        /// <summary>
        /// Actions for gelting all the templates gallery content
        /// </summary>
        /// <returns>ActionResult.</returns>
        [ToolOperationAuthorize(ToolOperation.Templates)]
        [HttpGet]
        public ActionResult GetTemplatesGallery()
        {
            var templates = PackageActions.GetSimpleTemplatePatterns();
            // Filtering runs before sorting, so if every pattern is a Sample the pane renders with
            // an empty list.
            templates = templates.Where(e => e.Category != Mvc.Models.TemplateCategory.Sample).OrderBy(e => e.VisibilityOrder).ToList();
            return PartialView(_templatesGalleryView, templates);
        }
    }
}
