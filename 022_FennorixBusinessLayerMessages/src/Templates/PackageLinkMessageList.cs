/*
 * Sends a list of link messages for one package in a session request. Each node may carry its own
 * ChildNodes, so the list can hold the top of a link tree. Nodes starts null.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageLinkMessageList : BaseRequestWithSession, IPackageRequest
    {
        private List<PackageLinkMessage> _nodes;
        private Guid _packageId;
        private long _packageCorrelativeId;

        public List<PackageLinkMessage> Nodes { get => _nodes; set => _nodes = value; }
        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }
    }
}
