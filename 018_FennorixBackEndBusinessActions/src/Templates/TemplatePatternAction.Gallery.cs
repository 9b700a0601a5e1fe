using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    public partial class TemplatePatternAction
    {
        /// <summary>
        /// The template patterns as the designer's gallery and home tab show them: with their category
        /// and visibility order.
        /// </summary>
        public List<TemplatePatternResponse> GetTemplatePatterns()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTemplatePatternDataAdapter().GetAllTemplates(context)
                    .ConvertAll(p => new TemplatePatternResponse { Id = p.Id, Name = p.GetLocalizedName(p.DefaultLanguage), IsBpmn = p.IsBpmn, Category = p.Category, VisibilityOrder = p.VisibilityOrder });
            }
        }
    }
}
