namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// Same as the five-argument constructor with true as its last argument.
        /// </summary>
        public FormGroupModel(int order, string name, string description, bool showExpanded) : this(order, name, description, showExpanded, true)
        {
        }
    }
}
