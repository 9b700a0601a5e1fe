using System;

namespace Fennorix.BusinessLayer.BuiltInContent
{
    /// <summary>
    /// An integration the installation ships, in its group.
    /// </summary>
    public class BuiltInIntegration
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid GroupId { get; set; }
    }
}
