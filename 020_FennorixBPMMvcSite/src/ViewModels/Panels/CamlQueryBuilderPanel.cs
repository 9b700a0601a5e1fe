/*
 * Panel that carries a CamlQueryBuilderModel as its model object and renders through the
 * "_CamlQueryBuilder" partial view. Its header text comes from the "ModelName" property.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	using Fennorix.BPM.Mvc.Site.ViewModels.Panels;

	public class CamlQueryBuilderPanel : BPMPanel
	{
		public CamlQueryBuilderPanel(CamlQueryBuilderModel model)
		{
			ModelObject = model;
		}

		public override string HeaderIconClass
		{
			get
			{
				return "glyph-wrench-hammer";
			}
		}

		public override string HeaderPropertyName
		{
			get
			{
				return "ModelName";
			}
		}

		public override string ModuleName
		{
			get
			{
				return "QueryBuilder.Command()";
			}
		}

		public override string PartialView
		{
			get
			{
				return "_CamlQueryBuilder";
			}
		}
	}
}
