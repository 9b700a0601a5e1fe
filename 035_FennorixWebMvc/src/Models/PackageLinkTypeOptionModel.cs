namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A kind of package menu item the menu editor offers: its type, name, icon and whether it is
    /// hidden.
    /// </summary>
    public class PackageLinkTypeOptionModel
    {
        public PackageLinkTypeOptionModel(string type, string name, bool hidden, IconItemBaseModel icon)
        {
            Type = type;
            Name = name;
            Hidden = hidden;
            Icon = icon;
        }

        public string Type { get; set; }
        public string Name { get; set; }
        public bool Hidden { get; set; }
        public IconItemBaseModel Icon { get; set; }
    }
}
