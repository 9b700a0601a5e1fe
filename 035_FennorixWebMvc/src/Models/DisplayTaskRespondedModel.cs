/*
 * Holds, with no logic of its own, the data shown after a task is answered: confirmation text, the
 * chosen option, subject, ids, an empty-layout flag and the tenant.
 */
using System;

namespace Fennorix.Web.Mvc.Models
{
    public class DisplayTaskRespondedModel
    {
        public string ConfirmationMessage { get; set; }
        public string SelectedOption { get; set; }
        public string Subject { get; set; }
        public Guid VersionId { get; set; }
        public Guid FlowId { get; set; }
        public bool UseEmptyLayout { get; set; }
        public Guid TenantId { get; set; }
    }
}
