namespace Fennorix.Web.Mvc.Models
{
    public class AttachmentItemModel
    {
    }
}
