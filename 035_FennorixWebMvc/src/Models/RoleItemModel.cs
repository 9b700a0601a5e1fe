namespace Fennorix.Web.Mvc.Models
{
    public class RoleItemModel
    {
    }
}
