/*
 * A role member's id, name and member type. The parameterless constructor leaves Name null, while
 * the other copies its three arguments, putting securityMemberType into TemplateRoleMemberType.
 */
namespace Fennorix.Task.Angular.Site.Domain.Roles;

public class TemplateRoleMember
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public TemplateRoleMemberType TemplateRoleMemberType { get; set; }

    public TemplateRoleMember()
    {
    }

    public TemplateRoleMember(Guid id, string name, TemplateRoleMemberType securityMemberType)
    {
        Id = id;
        Name = name;
        TemplateRoleMemberType = securityMemberType;
    }
}
