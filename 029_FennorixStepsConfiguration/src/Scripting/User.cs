using System;

namespace Fennorix.Steps.Configuration.Scripting
{
    /// <summary>
    /// A user, as a script sees it.
    /// </summary>
    [Serializable]
    public class User
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
