using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// One choice of a list-type extended property: its key and shown text.
    /// </summary>
    [Serializable]
    public class ListItemMessage
    {
        public string Key { get; set; }

        public string Text { get; set; }
    }
}
