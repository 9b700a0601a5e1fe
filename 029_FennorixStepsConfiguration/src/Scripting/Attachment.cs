using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// An attachment of the running flow, as a script sees it.
    /// </summary>
    [Serializable]
    public class Attachment
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
