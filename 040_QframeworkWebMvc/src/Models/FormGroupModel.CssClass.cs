namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// Everything else comes from the three-argument constructor; this one adds the css class.
        /// </summary>
        public FormGroupModel(int order, string name, string description, string cssClass) : this(order, name, description)
        {
            CssClass = cssClass;
        }
    }
}
