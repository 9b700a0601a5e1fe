using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// SubstituteId stands in for UserId from From to To.
    /// </summary>
    public class Substitution
    {
        public Guid UserId { get; set; }

        public Guid SubstituteId { get; set; }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
