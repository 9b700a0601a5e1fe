using System;
using System.Resources;

namespace Qframework.Common
{
    /// <summary>
    /// An enumeration value's friendly name from a resource manager (GlobalizationHelper).
    /// </summary>
    public static class EnumFriendlyNameExtensions
    {
        public static string GetFriendlyName(this Enum value)
        {
            return GlobalizationHelper.GetFriendlyName(value);
        }

        public static string GetFriendlyName(this Enum value, ResourceManager resourceManager)
        {
            return GlobalizationHelper.GetFriendlyName(value, resourceManager);
        }
    }
}
