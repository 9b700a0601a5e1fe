using System;
using System.Collections.Generic;
using System.Linq;
using Qframework.Common;

namespace Fennorix.Domain.Design
{
    /// <summary>
    /// Base of the data domains a designer edits: the controls they can be shown with.
    /// </summary>
    public abstract class DataDomainBase
    {
        /// <summary>
        /// The control types a data domain can take.
        /// </summary>
        public static List<ControlType> GetDesignControlTypes()
        {
            return Enum.GetValues(typeof(ControlType)).Cast<ControlType>().ToList();
        }

        /// <summary>
        /// The name a user reads for a control type: its common resource text, else its name.
        /// </summary>
        public static string GetDesignControlFriendlyName(ControlType controlType)
        {
            var name = controlType.ToString();
            return Qframework.Common.Properties.Resources.ResourceManager.GetString(name) ?? name;
        }
    }
}
