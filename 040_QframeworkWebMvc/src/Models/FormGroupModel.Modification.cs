namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// The user may add to the group's properties (a table's rows).
        /// </summary>
        public bool AllowsGroupModification { get; set; }

        /// <summary>
        /// The group's values may name parameters.
        /// </summary>
        public bool AllowParameters { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
