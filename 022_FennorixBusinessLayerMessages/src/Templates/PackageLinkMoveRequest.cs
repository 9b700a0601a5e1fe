/*
 * Asks to move one entry, chosen by Id, in the given MoveDirection within the package named by
 * PackageId and PackageCorrelativeId, as part of a session request.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageLinkMoveRequest : BaseRequestWithSession, IPackageRequest
    {
        private Guid _id;
        private Guid _packageId;
        private long _packageCorrelativeId;
        private MoveDirection _direction;

        public Guid Id { get => _id; set => _id = value; }
        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }
        public MoveDirection Direction { get => _direction; set => _direction = value; }
    }
}
