using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A task's details: the views of its addressees and of its actions.
    /// </summary>
    public class TaskDetailsModel
    {
        public TaskViewModel TasksToViewModel { get; set; }
        public ActionViewModel ActionsViewModel { get; set; }
    }
}
