namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    using Fennorix.BusinessLayer.Messages.Organization;

    /// <summary>
    /// A node's log as the Backend API gives it, under the node's name.
    /// </summary>
    public class NodeHistoryViewModel
    {
        public NodeHistoryViewModel(OrganizationNodeLogResponse history, string nodeName)
        {
            History = history;
            NodeName = nodeName;
        }

        public OrganizationNodeLogResponse History { get; }
        public string NodeName { get; }
    }
}
