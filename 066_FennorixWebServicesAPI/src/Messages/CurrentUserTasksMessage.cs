/*
 * The same filter as the Guid variant, but templates and data are given as strings.
 */
namespace Fennorix.Web.ServicesAPI.Messages
{
    public class CurrentUserTasksMessage
    {
        public string[] TemplatesFilter { get; set; }
        public string[] TemplateDataToInclude { get; set; }
    }
}
