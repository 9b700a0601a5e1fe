using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Input
{
    /// <summary>
    /// A role the form designer creates or renames in a package's working copy.
    /// </summary>
    public class RoleInputDto : ItemBaseDto
    {
    }
}
