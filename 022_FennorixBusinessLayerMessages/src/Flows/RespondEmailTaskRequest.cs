/*
 * Adds a reply key and a free-text comment to a task request.
 */
using Qframework.Common.Extensions;


namespace Fennorix.BusinessLayer.Messages.Flows
{
    public partial class RespondEmailTaskRequest : TaskRequest
    {
        public string Key { get; set; }
        public string Comment { get; set; }
    }
}
