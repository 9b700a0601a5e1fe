/*
 * Holds one property value as text, with an instance number and a description.
 */
using System.Web;
using Fennorix.Common;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    internal class PropertyInstanceValue
    {
        /// <summary>
        /// Instance stays 0 and Description stays null until they are assigned.
        /// </summary>
        public PropertyInstanceValue(string value)
        {
            this.Value = value;
        }

        public string Value { get; set; }

        public long Instance { get; set; }
        public string Description { get; set; }
    }
}
