namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An entry of the icon list resource (<c>IconList</c>, JSON).
    /// </summary>
    public class IconItemModel : IconItemBaseModel
    {
        public IconItemModel(string name, string cssClass) : base(name, cssClass)
        {
        }
    }
}
