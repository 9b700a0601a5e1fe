/*
 * Declares storage access for FlowStepAction objects: the generic IDataAdapter members plus one
 * fill member that returns nothing, so anything it loads reaches the caller only through the
 * passed action or other shared state.
 */
using Fennorix.BusinessLayer.Flows;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepActionDataAdapters
{
    /// <summary>
    /// DataAdapter for FlowStepAction objects..
    /// </summary>
    public interface IFlowStepActionDataAdapter : IDataAdapter<FlowStepAction>
    {
        #region ' Interface '
        void FillFlowStepActionsTo(FlowStepAction flowStepAction, DataAccessContext context);
        #endregion
    }
}
