/*
 * Declares the template stage adapter, adding one fill of a stage's addressees, chosen by an
 * expected-time flag.
 */
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates;

namespace Fennorix.DataLayer.Templates.TemplateStageDataAdapters
{
	public interface ITemplateStageDataAdapter : IDataAdapter<TemplateStage>
	{
		void FillAddressees(TemplateStage templateStage, bool isExpectedTime, DataAccessContext context);
	}
}
