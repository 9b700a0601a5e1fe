/*
 * Pairs a key and display text with an allow, deny or none state that is settable after
 * construction.
 */
namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    public class PermissionEntry
    {
        public enum PermissionState
        {
            None,
            Allow,
            Deny
        }

        /// <summary>
        /// State is not set here, so it keeps the enum default, None, because None is the first
        /// member of PermissionState.
        /// </summary>
        public PermissionEntry(string key, string text)
        {
            this.Key = key;
            this.Text = text;
        }

        public PermissionEntry(string key, string text, PermissionEntry.PermissionState permissionState)
        {
            this.Key = key;
            this.Text = text;
            this.State = permissionState;
        }

        public string Key { get; set; }

        public string Text { get; set; }

        public PermissionEntry.PermissionState State { get; set; }
    }
}
