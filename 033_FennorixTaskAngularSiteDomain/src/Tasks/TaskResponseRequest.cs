/*
 * A response submitted for a flow step: flow and step ids, ResponseKey, data id/value pairs,
 * roles, attachments and a comment. All five reference members are required, so callers must set
 * each one in the object initializer.
 */
using System.Collections.Generic;
using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Fennorix.Task.Angular.Site.Domain.Roles;

namespace Fennorix.Task.Angular.Site.Domain.Tasks;

public class TaskResponseRequest
{
    public Guid FlowId { get; set; }
    public Guid FlowStepId { get; set; }
    public Guid FlowStepToId { get; set; }
    public required string ResponseKey { get; set; }
    public required List<KeyValuePair<Guid, string>> DataIdsWithValues { get; set; }
    public required List<FlowRole> Roles { get; set; }
    public required List<NewAttachmentMessage> Attachments { get; set; }
    public required string Comment { get; set; }
}
