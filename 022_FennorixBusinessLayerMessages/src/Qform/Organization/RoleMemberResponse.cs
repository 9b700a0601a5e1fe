/*
 * Describes one member a template role can hold: its id, display name, description and member
 * type.
 */
namespace Fennorix.BusinessLayer.Messages.Qform.Organization
{
    public class RoleMemberResponse
    {
        public System.Guid Id { get; set; }


        public string Name { get; set; }


        public string Description { get; set; }


        public Qframework.Common.TemplateRoleMemberType TemplateRoleMemberType { get; set; }
    }
}
