using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// An extended property defined for a kind of security member (or for attachments): its key,
    /// shown text, data type and, for a list, its choices.
    /// </summary>
    [Serializable]
    public class CustomPropertyMessage
    {
        public string Key { get; set; }

        public string Text { get; set; }

        public ExtendedPropertyDataType DataType { get; set; }

        public List<ListItemMessage> ListValues { get; set; }
    }
}
