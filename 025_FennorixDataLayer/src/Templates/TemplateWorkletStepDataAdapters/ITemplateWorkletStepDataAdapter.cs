/*
 * Declares the worklet step adapter, adding one fill of a step's validation mappings given its
 * owning worklet.
 */
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.DataLayer.Templates.TemplateWorkletStepDataAdapters
{
	public interface ITemplateWorkletStepDataAdapter : IDataAdapter<TemplateWorkletStep>
	{
		void FillValidationMappings(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context);
	}
}
