namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// The options for scoping item accessibility for a particular group and scope
    /// </summary>
    public enum ItemAccessScope
    {
        /// <summary>
        /// Indicates that the level of access for the item has not been set (for Access Control Objects) or
        /// that no access is allowed for the item by anyone (for any other object types)
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the objects being accessed can be viewed only
        /// </summary>
        View = 1,

        /// <summary>
        /// Indicates that the objects being accessed can be edited or deleted but not managed
        /// </summary>
        Edit = 2,

        /// <summary>
        /// Indicates full control for the objects
        /// </summary>
        Full = 3
    }
}
