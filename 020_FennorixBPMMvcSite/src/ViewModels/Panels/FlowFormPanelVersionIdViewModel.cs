using System;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The object of the flow form panel: the version whose start or edit form it shows.
    /// </summary>
    public class FlowFormPanelVersionIdViewModel
    {
        public Guid VersionId { get; set; }

        public bool IsEditForm { get; set; }
    }
}
