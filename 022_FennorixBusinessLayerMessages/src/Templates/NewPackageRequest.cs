/*
 * Base request for creating a package, carrying the target container, the new package's id, name
 * and description, and a correlative id. It also exposes a fixed root package id shared by every
 * instance. PackageId is an alias over ContainerId, so both read and write the same field.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Common class with properties required for all new package requests.
    /// </summary>
    [Serializable]
    public class NewPackageRequest : BaseRequestWithSession, IPackageRequest
    {
        private Guid _containerId;
        private Guid _id;
        private string _name;
        private string _description;
        private long _packageCorrelativeId;
        /// <summary>
        /// Static readonly, so the root id is parsed once for the type and cannot be reassigned
        /// afterwards.
        /// </summary>
        private static readonly Guid _rootPackageId = new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940");

        public static Guid RootPackageId
        {
            get => _rootPackageId;
        }
        public Guid ContainerId { get => _containerId; set => _containerId = value; }
        public Guid Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }
        public string Description { get => _description; set => _description = value; }

        /// <summary>
        /// Retrieves the package ID that contains the new package
        /// </summary>
        public Guid PackageId { get => ContainerId; set => ContainerId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }
    }
}
