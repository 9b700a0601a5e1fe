namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A node's log as the Backend API gives it, under the node's name.
    /// </summary>
    public class NodeHistoryViewModel
    {
        public NodeHistoryViewModel(object history, string nodeName)
        {
            History = history;
            NodeName = nodeName;
        }

        public object History { get; }
        public string NodeName { get; }
    }
}
