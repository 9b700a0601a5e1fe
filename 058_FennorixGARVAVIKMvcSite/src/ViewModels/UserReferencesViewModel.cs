using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Fennorix.GARVAVIK.Mvc.Helpers;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A user's references: a member's, and the substitutes, flows, packages, attachments and log
    /// entries only users have.
    /// </summary>
    public class UserReferencesViewModel : ReferencesViewModel
    {
        public UserReferencesViewModel(Guid nodeId, Guid memberId, string memberName) : base(nodeId, memberId, memberName)
        {
        }

        protected override List<SelectListItem> GetReferenceOptions()
        {
            var userCategories = new[] { ReferenceCategory.Substitute, ReferenceCategory.Flow, ReferenceCategory.Package, ReferenceCategory.Attachment, ReferenceCategory.LogEntry };
            return base.GetReferenceOptions().Concat(userCategories.Select(c => new SelectListItem { Value = c.ToString(), Text = c.ToString() })).OrderBy(s => s.Text).ToList();
        }
    }
}
