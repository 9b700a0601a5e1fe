using System.Text.RegularExpressions;

namespace Fennorix.Common
{
    public static partial class Constants
    {
        /// <summary>A guid in its 8-4-4-4-12 hexadecimal form.</summary>
        public static readonly Regex GUID_REGEX = new Regex("[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}", RegexOptions.Compiled);
    }
}
