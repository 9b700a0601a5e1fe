/*
 * A role with its members and scope. Both constructors start Members as an empty list, and the
 * parameterless one leaves Name null.
 */
using System.Collections.Generic;

namespace Fennorix.Task.Angular.Site.Domain.Roles;
public class FlowRole
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public bool AllowsMultipleMembers { get; set; }
    public List<TemplateRoleMember> Members { get; set; }
    public ItemScope Scope { get; set; }

    public FlowRole()
    {
        Members = [];
    }

    public FlowRole(string name)
    {
        Name = name;
        Members = [];
    }
}
