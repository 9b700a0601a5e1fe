namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// An operation a security editor grants: its key and the text shown for it.
    /// </summary>
    public class PermissionItem
    {
        public PermissionItem(string key, string description)
        {
            Key = key;
            Description = description;
        }

        public string Key { get; set; }

        public string Description { get; set; }
    }
}
