namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// An operation a permissions editor offers: its name and the text shown for it.
    /// </summary>
    public class PermissionItem
    {
        public PermissionItem(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; set; }
        public string Text { get; set; }
    }
}
