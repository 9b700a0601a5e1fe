/*
 * A session-bearing request that names a package by Guid and a date range, and is the base for the
 * user and time-interval stats requests here. XmlSerializer needs the parameterless constructor to
 * rebuild it, and all four properties serialize as attributes.
 */
using System;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class PackageStatsRequest : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Starts at -1 and keeps that value unless the setter runs, so a request built by either
        /// constructor carries -1.
        /// </summary>
        private long _packageCorrelativeId = -1;
        public PackageStatsRequest() { }
        public PackageStatsRequest(Guid packageId)
        {
            PackageId = packageId;
        }
        [XmlAttribute]
        public Guid PackageId { get; set; }
        [XmlAttribute]
        public long PackageCorrelativeId
        {
            get { return _packageCorrelativeId; }
            set { _packageCorrelativeId = value; }
        }
        [XmlAttribute]
        public DateTime FromDate { get; set; }
        [XmlAttribute]
        public DateTime ToDate { get; set; }
    }
}
