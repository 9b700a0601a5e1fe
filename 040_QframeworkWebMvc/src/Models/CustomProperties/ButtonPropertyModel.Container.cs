namespace Qframework.Web.Mvc.Models.CustomProperties
{
    public partial class ButtonPropertyModel
    {
        /// <summary>
        /// The CSS classes of the element around the buttons.
        /// </summary>
        public string ContainerCssClasses { get; set; }
    }
}
