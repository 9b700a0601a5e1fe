/*
 * Carries a message box's text, title, optional link and the view path of its icon for rendering.
 */
using Fennorix.BusinessLayer.Models;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.Areas.CustomForms.ViewModels
{
    public class DisplayMessageBoxModel
    {
        public string Message { get; set; }
        public string Title { get; set; }
        public string UrlMessage { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// True only when Url is neither null nor empty.
        /// </summary>
        public bool HasUrl
        {
            get
            {
                return !string.IsNullOrEmpty(Url);
            }
        }

        private string icon { get; set; }
        public string Icon
        {
            get
            {
                return icon;
            }
            set
            {
                // Null or empty values are ignored and the previous icon is kept.
                if (string.IsNullOrEmpty(value)) return;
                if (value.EndsWith(".cshtml"))
                {
                    icon = value;
                }
                else
                {
                    // A bare name such as Info becomes ~/Views/Shared/Icons/Info.cshtml. A value
                    // that already ends in .cshtml is stored unchanged.
                    icon = "~/Views/Shared/Icons/" + value + ".cshtml";
                }
            }
        }
    }
}
