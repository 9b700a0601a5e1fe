/*
 * Carries a member's id, name, description, email and a string-to-string map of extra properties.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    public class SecurityMember
    {
        public SecurityMember()
        {
            // Starts with an empty dictionary so callers can add entries at once; the public
            // setter can still replace it.
            this.ExtendedProperties = new Dictionary<string, string>();
        }
        public Guid Id { get; set; }

        public string Name { get; set; }
        
        public string Description { get; set; }

        public string Email { get; set; }

        public Dictionary<string, string> ExtendedProperties { get; set; }
    }
}
