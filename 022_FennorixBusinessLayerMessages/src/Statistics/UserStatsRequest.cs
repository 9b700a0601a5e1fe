/*
 * A package stats request scoped to one user, whose Guid serializes as an XML attribute.
 */
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class UserStatsRequest : PackageStatsRequest
    {
        [XmlAttribute]
        public Guid UserId { get; set; }

        public UserStatsRequest() { }

        /// <summary>
        /// Passes the package id to the base constructor, so PackageCorrelativeId and the dates
        /// keep their defaults.
        /// </summary>
        public UserStatsRequest(Guid packageId, Guid userId) : base(packageId)
        {
            UserId = userId;
        }
    }
}
