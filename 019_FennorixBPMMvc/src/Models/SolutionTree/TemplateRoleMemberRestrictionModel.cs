/*
 * Pairs one security member with the restriction rule that applies to it within a template role.
 * Both values are plain properties with no defaults, so Member stays null and Rule keeps its
 * type's default until assigned.
 */
using Fennorix.Common;
using System.ComponentModel.DataAnnotations;
using Qframework.BackEnd.Security;
using Qframework.Web.Mvc.Security;
using System.Xml.Serialization;
using Fennorix.BPM.Mvc.Models;
using Qframework.Web.Mvc.Models;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateRoleMemberRestrictionModel
    {
        private SimpleSecurityMemberModel member;
        private TemplateRoleMemberRestrictionRule rule;

        public SimpleSecurityMemberModel Member
        {
            get
            {
                return member;
            }

            set
            {
                member = value;
            }
        }

        public TemplateRoleMemberRestrictionRule Rule
        {
            get
            {
                return rule;
            }

            set
            {
                rule = value;
            }
        }
    }
}
