using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A template the user can start: its production version.
    /// </summary>
    public class TemplateInfoModel
    {
        public Guid TemplateId { get; set; }
        public Guid VersionId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
