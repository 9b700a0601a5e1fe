using System;
using Qframework.Common;

namespace Fennorix.Form.Connection
{
    /// <summary>
    /// An item id of a copied version and the id of its copy.
    /// </summary>
    public class GuidItemMapping
    {
        public GuidItemMapping()
        {
        }

        public GuidItemMapping(Guid oldId, GuidCopy copy)
        {
            OldId = oldId;
            NewId = copy.NewId;
        }

        public Guid OldId { get; set; }

        public Guid NewId { get; set; }
    }
}
