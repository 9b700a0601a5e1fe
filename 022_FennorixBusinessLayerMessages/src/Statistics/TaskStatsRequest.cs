/*
 * Narrows a time-interval stats request to one user and one task, and writes both Guids as XML
 * attributes alongside the inherited package fields.
 */
using System;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class TaskStatsRequest : TimeIntervalStatsRequest
    {
        [XmlAttribute]
        public Guid UserId { get; set; }
        [XmlAttribute]
        public Guid TaskId { get; set; }
    }
}
