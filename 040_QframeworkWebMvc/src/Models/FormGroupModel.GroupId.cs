namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// A group of no description, <paramref name="groupId"/> its order among the groups.
        /// </summary>
        public FormGroupModel(int groupId, string name) : this(groupId, name, null)
        {
        }
    }
}
