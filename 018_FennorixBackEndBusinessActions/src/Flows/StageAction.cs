/*
 * Marks a flow stage alert as read for the current user. Inside one transaction it loads the stage
 * assignment keyed by flow, stage, member and expected-time flag, stamps the read time and reader
 * only when none is recorded yet, then commits.
 */
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Messages.Flows;
using System;
using Fennorix.DataLayer.Organization;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Fennorix.BusinessLayer.Messages.Organization;

using Fennorix.DataLayer;
using Fennorix.Common;
using Fennorix.Export.Models.Organization;
using System.Runtime.Caching;
using Fennorix.BusinessLayer.Export;
using Fennorix.DataAccessLayer.Export;
using Fennorix.BackEnd.BusinessActions.Forms;
using Fennorix.BackEnd.Mappers.Flows;
using Fennorix.Bpmn.RunTime.Steps;
using Fennorix.BackEnd.Mappers.Export;
using Fennorix.BackEnd.Mappers.Organization;
using Fennorix.Cache;
using Fennorix.DataLayer.Flows;
using Fennorix.DataLayer.Configuration;
using Fennorix.BackEnd.Mappers.Organizations;
using Qframework.Cache;
using Qframework.BackEnd.BusinessActions.Integration;
using Qframework.Client.ApiCore;
using Fennorix.BackEnd.Mappers.Cache;
namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// Stage action
    /// </summary>
    public partial class StageAction : BaseActionWithSession
    {
        public VoidResponse SetStageAlertAsRead(FlowStageToRequest req)
        {
            Fennorix.DataLayer.Flows.FlowStageToDataAdapters.IFlowStageToDataAdapter flowStageToDataAdapter = DataAdapterFactory.Instance.GetFlowStageToDataAdapter(TenantId);
            // Only the key fields are set here; the stored values are filled in below.
            FlowStageTo flowStageTo = new FlowStageTo(new FlowStage(new Fennorix.BusinessLayer.Flows.Flow(req.FlowId), req.StageId), req.MemberId, req.IsExpectedTime);
            using (DataAccessContext oDbContext = new DataAccessContext())
            {
                // Fill and the update run in the same transaction, so the read check and the write
                // commit together.
                oDbContext.BeginTransaction();
                flowStageToDataAdapter.Fill(flowStageTo, oDbContext);
                // Only the first read is recorded. A repeat call keeps the existing time and
                // reader, still commits, and returns an empty response.
                if (!flowStageTo.Read.HasValue)
                {
                    // DateTime.Now is local server time, not UTC.
                    flowStageTo.Read = DateTime.Now;
                    flowStageTo.ReadBy = new BusinessLayer.Organization.User(UserId);
                    flowStageToDataAdapter.UpdateFlowStageTo(flowStageTo, oDbContext);
                }
                oDbContext.Commit();
            }
            return new VoidResponse();
        }
    }
}
