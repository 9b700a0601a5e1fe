/*
 * Asks within a session for selected kinds of data of one package, named as strings in DataTypes.
 * The parameterless constructor leaves PackageId as Guid.Empty and DataTypes null.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class PackageDataRequest : BaseRequestWithSession, IPackageRequest
    {
        private List<string> _dataTypes;
        private Guid _packageId;
        private long _packageCorrelativeId;

        /// <summary>
        /// Data types requested
        /// </summary>
        public List<string> DataTypes
        {
            get => _dataTypes;
            set => _dataTypes = value;
        }
        public Guid PackageId { get => _packageId; set => _packageId = value; }
        public long PackageCorrelativeId { get => _packageCorrelativeId; set => _packageCorrelativeId = value; }

        public PackageDataRequest()
        {
        }

        /// <summary>
        /// After this constructor PackageCorrelativeId and DataTypes keep their defaults, 0 and
        /// null.
        /// </summary>
        public PackageDataRequest(Guid packageId)
        {
            PackageId = packageId;
        }
    }
}
