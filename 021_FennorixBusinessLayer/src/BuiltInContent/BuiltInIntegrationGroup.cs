using System;

namespace Fennorix.BusinessLayer.BuiltInContent
{
    /// <summary>
    /// A group the built-in integrations are listed under.
    /// </summary>
    public class BuiltInIntegrationGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
