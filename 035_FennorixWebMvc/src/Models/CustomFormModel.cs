using System.Configuration;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A custom form of the site configuration: the MVC action (in an area or not) that shows a
    /// flow's or a task's form in place of the default one.
    /// </summary>
    public class CustomFormModel : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
            set { this["name"] = value; }
        }

        [ConfigurationProperty("areaName")]
        public string AreaName
        {
            get { return (string)this["areaName"]; }
            set { this["areaName"] = value; }
        }

        [ConfigurationProperty("controllerName")]
        public string ControllerName
        {
            get { return (string)this["controllerName"]; }
            set { this["controllerName"] = value; }
        }

        [ConfigurationProperty("actionName")]
        public string ActionName
        {
            get { return (string)this["actionName"]; }
            set { this["actionName"] = value; }
        }

        [ConfigurationProperty("viewName")]
        public string ViewName
        {
            get { return (string)this["viewName"]; }
            set { this["viewName"] = value; }
        }

        [ConfigurationProperty("isFromDesigner", DefaultValue = false)]
        public bool IsFromDesigner
        {
            get { return (bool)this["isFromDesigner"]; }
            set { this["isFromDesigner"] = value; }
        }

        /// <summary>
        /// An MVC view of this site, rather than a WebForms page.
        /// </summary>
        [ConfigurationProperty("isMvc", DefaultValue = true)]
        public bool IsMvc
        {
            get { return (bool)this["isMvc"]; }
            set { this["isMvc"] = value; }
        }

        public bool IsArea => !string.IsNullOrEmpty(AreaName);
    }
}
