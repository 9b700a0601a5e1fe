/*
 * Loads and saves a flow's data values. Unlike most adapters here it does not extend IDataAdapter,
 * so every operation it offers is listed below.
 */
using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataDataAdapters
{
    public interface IFlowDataDataAdapter
    {
        void FillData(Flow flow, DataAccessContext context);

        void FillData(Flow flow, Guid[] dataIds, DataAccessContext context);

        void FillDataHistory(FlowData data, DataAccessContext context);

        void FillDataWhen(Flow flow, DateTime dateTime, DataAccessContext context);

        /// <summary>
        /// The three UpdateData overloads narrow in scope: step and destination, step only, or
        /// neither, each with user and edit action.
        /// </summary>
        void UpdateData(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, Qframework.Common.EditActions editAction, DataAccessContext context);

        void UpdateData(Flow flow, FlowStep currentStep, User user, Qframework.Common.EditActions editAction, DataAccessContext context);
        
        void UpdateData(Flow flow, User user, Qframework.Common.EditActions editAction, DataAccessContext context);
    }
}
