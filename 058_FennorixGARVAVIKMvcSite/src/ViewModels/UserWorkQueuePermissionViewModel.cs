namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A user's effective operations on a work queue, one row of its permissions table.
    /// </summary>
    public class UserWorkQueuePermissionViewModel
    {
        public string Name { get; set; }
        public bool Visualize { get; set; }
        public bool Actuate { get; set; }
        public bool Sign { get; set; }
    }
}
