namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// The orders of the groups most forms have.
        /// </summary>
        public enum FormGroupNames
        {
            General,
            MainInformation
        }
    }
}
