/*
 * Response describing one connection parameter field: its name, field type, whether it is
 * required, and the Tooltip, DisplayName and HelpMessage texts.
 */
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class ConnectionParameterFieldResponse
    {
        public string Name { get; set; }
        public ConnectionParameterFieldType Type { get; set; }
        public bool IsRequired { get; set; }
        public string Tooltip { get; set; }
        public string DisplayName { get; set; }
        public string HelpMessage { get; set; }
    }
}
