/*
 * Serves list queries by handing each request to a PackageLists built anew per call from the
 * inherited ActionId and returning its result as is. Most methods take a PackageListRequest and
 * return a ListResponse; one returns a bare count and one takes its own request type. All of them
 * follow the same pass-through path with no checks or state of their own, so they can be called in
 * any order.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Lists
{
    using Qframework.BusinessLayer.Messages.Lists;
    using Fennorix.BackEnd.BusinessActions.Lists;
    using Fennorix.BusinessLayer.Messages.Lists;

    public class PackageListsGateway : BaseGateway
    {
        /// <summary>
        /// Reading this property constructs a new PackageLists with the current ActionId each time,
        /// so no PackageLists instance outlives the call that made it.
        /// </summary>
        private PackageLists PackageLists => new PackageLists(ActionId);

        /// <summary>
        /// Each method here forwards req untouched to the PackageLists method of the same name. A
        /// null request or an empty result is passed through and handled, if at all, by
        /// PackageLists.
        /// </summary>
        public ListResponse GetFlows(PackageListRequest req)
        {
            return PackageLists.GetFlows(req);
        }

        public ListResponse GetMyTasks(PackageListRequest req)
        {
            return PackageLists.GetMyTasks(req);
        }

        /// <summary>
        /// Returns an int from PackageLists rather than a ListResponse, taking the same
        /// PackageListRequest as GetMyTasks; the gateway does no counting itself.
        /// </summary>
        public int GetMyTasksCount(PackageListRequest req)
        {
            return PackageLists.GetMyTasksCount(req);
        }

        public ListResponse GetMyTemplateVersions(PackageListRequest req)
        {
            return PackageLists.GetMyTemplateVersions(req);
        }

        public ListResponse GetMyFlows(PackageListRequest req)
        {
            return PackageLists.GetMyFlows(req);
        }

        public ListResponse GetAllMyTasks(PackageListRequest req)
        {
            return PackageLists.GetAllMyTasks(req);
        }

        public ListResponse GetMyActions(PackageListRequest req)
        {
            return PackageLists.GetMyActions(req);
        }

        public ListResponse GetAllMyActions(PackageListRequest req)
        {
            return PackageLists.GetAllMyActions(req);
        }

        public ListResponse GetMyNotifications(PackageListRequest req)
        {
            return PackageLists.GetMyNotifications(req);
        }

        public ListResponse GetMyRespondedTasks(PackageListRequest req)
        {
            return PackageLists.GetMyRespondedTasks(req);
        }

        public ListResponse GetRespondedTasks(PackageListRequest req)
        {
            return PackageLists.GetRespondedTasks(req);
        }

        public ListResponse GetTemplateVersions(PackageListRequest req)
        {
            return PackageLists.GetTemplateVersions(req);
        }

        public ListResponse GetTasks(PackageListRequest req)
        {
            return PackageLists.GetTasks(req);
        }

        public ListResponse GetTasksTo(PackageListRequest req)
        {
            return PackageLists.GetTasksTo(req);
        }

        public ListResponse GetAllTasks(PackageListRequest req)
        {
            return PackageLists.GetAllTasks(req);
        }

        public ListResponse GetAllTasksTo(PackageListRequest req)
        {
            return PackageLists.GetAllTasksTo(req);
        }

        public ListResponse GetActions(PackageListRequest req)
        {
            return PackageLists.GetActions(req);
        }

        public ListResponse GetActionsTo(PackageListRequest req)
        {
            return PackageLists.GetActionsTo(req);
        }  

        public ListResponse GetAllActions(PackageListRequest req)
        {
            return PackageLists.GetAllActions(req);
        }

        public ListResponse GetAllActionsTo(PackageListRequest req)
        {
            return PackageLists.GetAllActionsTo(req);
        }

        public ListResponse GetNotifications(PackageListRequest req)
        {
            return PackageLists.GetNotifications(req);
        }

        public ListResponse GetNotificationsTo(PackageListRequest req)
        {
            return PackageLists.GetNotificationsTo(req);
        }

        /// <summary>
        /// The only method taking a WorkQueueTasksToListRequest instead of a PackageListRequest; it
        /// still returns a ListResponse from the same-named PackageLists method.
        /// </summary>
        public ListResponse GetWorkQueueTasksTo(WorkQueueTasksToListRequest req)
        {
            return PackageLists.GetWorkQueueTasksTo(req);
        }
    }
}
