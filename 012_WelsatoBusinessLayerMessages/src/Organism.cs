using System;

namespace Welsato.BusinessLayer.Messages
{
    /// <summary>
    /// An organism a clause applies to.
    /// </summary>
    [Serializable]
    public class Organism
    {
    }
}
