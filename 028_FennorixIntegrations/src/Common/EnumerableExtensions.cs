using System.Collections.Generic;
using System.Linq;

// In namespace Fennorix.Integrations so that every connector finds it. The connectors call
// IsNullOrEmpty() as the extension that Microsoft.IdentityModel.Tokens 6.x made public; the 8.x
// versions that Microsoft.Graph 5 needs keep it internal.
namespace Fennorix.Integrations
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True for null or for a sequence with no element, such as an empty string.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }
    }
}
