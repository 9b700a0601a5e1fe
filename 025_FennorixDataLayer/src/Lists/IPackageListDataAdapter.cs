using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Templates;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// DataAdapter for lists.
    /// </summary>
    public interface IPackageListDataAdapter
    {
        /// <summary>
        /// Gets the responded tasks.
        /// </summary>
        /// <returns></returns>
        List<FlowStepTo> GetRespondedTasks(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow actions.
        /// </summary>
        /// <returns></returns>
        List<FlowStepAction> GetFlowActions(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow actions to.
        /// </summary>
        /// <param name="listConstraints">The attributes.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        List<FlowStepActionTo> GetFlowActionsTo(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow notifications.
        /// </summary>
        /// <returns></returns>
        List<FlowStep> GetFlowNotifications(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow notifications to.
        /// </summary>
        /// <returns></returns>
        List<FlowStepTo> GetFlowNotificationsTo(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flows.
        /// </summary>
        /// <returns></returns>
        List<Flow> GetFlows(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow tasks.
        /// </summary>
        /// <returns></returns>
        List<FlowStep> GetFlowTasks(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets the flow tasks to.
        /// </summary>
        /// <param name="listConstraints">The attributes.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        List<FlowStepTo> GetFlowTasksTo(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Counts matching task records without loading them; unlike the list methods, this one
        /// takes a context.
        /// </summary>
        int GetFlowTaskToCount(PackageListConstraints listConstraints, DataAccessContext context);

        /// <summary>
        /// Gets the templates production versions.
        /// </summary>
        /// <returns></returns>
        List<TemplateVersion> GetTemplatesProductionVersions(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets all flow actions.
        /// </summary>
        /// <returns></returns>
        List<FlowStepAction> GetAllFlowActions(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets all flow tasks to.
        /// </summary>
        /// <param name="listConstraints">The attributes.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        List<FlowStepTo> GetAllFlowTasksTo(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets all flow tasks.
        /// </summary>
        /// <param name="listConstraints">The attributes.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        List<FlowStep> GetAllFlowTasks(PackageListConstraints listConstraints, out int recordCount);

        /// <summary>
        /// Gets all flow actions to.
        /// </summary>
        /// <param name="listConstraints">The attributes.</param>
        /// <param name="recordCount">The record count.</param>
        /// <returns></returns>
        List<FlowStepActionTo> GetAllFlowActionsTo(PackageListConstraints listConstraints, out int recordCount);
    }
}
