/*
 * Pairs a title with a description and flags when either one is missing.
 */
using System;

namespace Qframework.Web.Mvc.ViewModels
{
    public class TitleAndDescriptionViewModel
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsNullOrEmpty
        {
            get
            {
                // One null or empty part is enough for true.
                return String.IsNullOrEmpty(Title) || String.IsNullOrEmpty(Description);
            }
        }
    }
}
