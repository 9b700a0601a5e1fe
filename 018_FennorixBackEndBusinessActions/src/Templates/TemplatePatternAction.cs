using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The patterns a new template or version can be made from.
    /// </summary>
    public partial class TemplatePatternAction : BaseActionWithSession
    {
        public TemplatePatternAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The pattern's XML (an exported package) in the pattern's language.
        /// </summary>
        public string GetTemplatePatternSource(Guid patternId, bool isVersion)
        {
            using (var context = new DataAccessContext())
            {
                // Unlike the other adapters in these actions, the pattern adapter is obtained
                // without a tenant id.
                var pattern = DataAdapterFactory.Instance.GetTemplatePatternDataAdapter().Get(patternId, context);
                // A pattern whose IsVersion differs from the request is reported as not found. A
                // template pattern therefore cannot be read as a version pattern, nor the reverse.
                if (pattern == null || pattern.IsVersion != isVersion)
                    throw new ObjectNotFoundException("TemplatePattern " + patternId);
                // The XML is always in the pattern's default language, not the session's.
                return pattern.GetLocalizedXml(pattern.DefaultLanguage);
            }
        }

        public List<TemplateRequestResponse> GetTemplatePatternsFromResources()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTemplatePatternDataAdapter().GetAllTemplates(context)
                    .ConvertAll(p => Describe(p, new TemplateRequestResponse()));
            }
        }

        public List<TemplateVersionRequestResponse> GetTemplateVersionPatternsFromResources()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTemplatePatternDataAdapter().GetAllTemplateVersions(context)
                    .ConvertAll(p => Describe(p, new TemplateVersionRequestResponse()));
            }
        }

        /// <summary>
        /// The constraint lets the same method fill both response types. PackageId carries the
        /// pattern's id, and only the id, the name in the default language and IsBpmn are set.
        /// </summary>
        private static T Describe<T>(TemplatePattern pattern, T response) where T : TemplateRequestResponse
        {
            response.PackageId = pattern.Id;
            response.Name = pattern.GetLocalizedName(pattern.DefaultLanguage);
            response.IsBpmn = pattern.IsBpmn;
            return response;
        }
    }
}
