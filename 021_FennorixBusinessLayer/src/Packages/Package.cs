using System;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.BusinessLayer.Packages
{
    /// <summary>
    /// A package of the solution tree (a folder, a template or a version) inside its container, with
    /// its owner and who created, changed and checked it out.
    /// </summary>
    public class Package
    {
        public Package()
        {
        }

        public Package(Guid id)
        {
            Id = id;
        }

        public Package(Package container, Guid id, string name, string description) : this(id)
        {
            Container = container;
            Name = name;
            Description = description;
        }

        public Guid Id { get; set; }

        public Package Container { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public User Owner { get; set; }

        public User CreatedBy { get; set; }

        public User ModifiedBy { get; set; }

        public User CheckoutBy { get; set; }

        public DateTime TimeLastModified { get; set; }
    }
}
