using System;
using System.Collections.Generic;
using System.Linq;

namespace Qframework.Common
{
    /// <summary>
    /// Gives each id of a tree that is being copied its new id, the same one every time it is asked
    /// for, and remembers which element each new id was made for.
    /// </summary>
    public class GuidCopyManager
    {
        private readonly Dictionary<Guid, GuidCopy> copies = new Dictionary<Guid, GuidCopy>();

        public Guid GetCopiedId(Guid originalId)
        {
            return GetCopiedId(originalId, null);
        }

        /// <summary>
        /// The new id of originalId; Guid.Empty stays empty.
        /// </summary>
        public Guid GetCopiedId(Guid originalId, object element)
        {
            if (originalId == Guid.Empty)
                return Guid.Empty;
            GuidCopy copy;
            if (!copies.TryGetValue(originalId, out copy))
                copies.Add(originalId, copy = new GuidCopy { NewId = Guid.NewGuid() });
            if (element != null)
                copy.Element = element;
            return copy.NewId;
        }

        public List<KeyValuePair<Guid, GuidCopy>> GetMappings(Func<KeyValuePair<Guid, GuidCopy>, bool> predicate)
        {
            return copies.Where(predicate).ToList();
        }
    }
}
