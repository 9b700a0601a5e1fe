namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An icon of the icon list: its name and CSS class.
    /// </summary>
    public class IconItemBaseModel
    {
        public IconItemBaseModel()
        {
        }

        public IconItemBaseModel(string name, string cssClass)
        {
            Name = name;
            CssClass = cssClass;
        }

        public string Name { get; set; }
        public string CssClass { get; set; }
    }
}
