using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A substitute given to (Create) or taken from (Delete) a user for a period, by whom and when.
    /// </summary>
    public class SubstitutionHistory
    {
        public DateTime Date { get; set; }

        public string UserName { get; set; }

        public string SubstituteName { get; set; }

        public string Period { get; set; }

        public string Action { get; set; }

        public string ModifiedBy { get; set; }
    }
}
