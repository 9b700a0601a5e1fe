/*
 * Identifies one item inside a package for a session-bound request: PackageId and
 * PackageCorrelativeId locate the package, and ItemId names the item within it.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageItemRequest : BaseRequestWithSession, IPackageRequest
    {
        private Guid _packageId;
        private long _packageCorrelativeId;
        private Guid _itemId;

        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }
        public Guid ItemId { get => _itemId; set => _itemId = value; }
    }
}
