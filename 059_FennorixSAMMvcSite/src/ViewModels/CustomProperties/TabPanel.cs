using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.CustomProperties
{
    /// <summary>
    /// The icons of the panels' toolbar buttons, by the button's text.
    /// </summary>
    public static class TabPanel
    {
        public static readonly Dictionary<string, string> ButtonIconClasses = new Dictionary<string, string>
        {
            [Fennorix.Common.Properties.Resources.New] = "fa fa-plus"
        };
    }
}
