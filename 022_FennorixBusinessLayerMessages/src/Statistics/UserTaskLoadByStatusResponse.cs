/*
 * Counts a user's tasks in one StepStatus; both values serialize as XML attributes and are listed
 * per user in UserTaskLoadResponse.LoadByStatus.
 */
using Fennorix.Common;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class UserTaskLoadByStatusResponse
    {
        [XmlAttribute]
        public int TaskCount { get; set; }
        [XmlAttribute]
        public StepStatus TaskStatus { get; set; }
    }
}
