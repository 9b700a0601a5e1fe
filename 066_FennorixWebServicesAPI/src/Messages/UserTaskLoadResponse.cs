/*
 * Serialisable response describing one user's task load: a total count, an average time, the
 * user's identity and a breakdown by status. The count, average and user id are written as XML
 * attributes, while UserName and the breakdown list become child elements. Each breakdown entry
 * pairs a StepStatus with its task count.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Administration;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class UserTaskLoadResponse
    {
        /// <summary>
        /// With these defaults, a new response reads as zero tasks, an empty name, Guid.Empty, and
        /// an empty but non-null breakdown list.
        /// </summary>
        private int _TaskCount = 0;
        private string _UserName = "";
        private Guid _UserId = new Guid();
        private List<UserTaskLoadByStatusResponse> _LoadByStatus = new List<UserTaskLoadByStatusResponse>();
        private decimal _TaskAverageTime = 0;

        [XmlAttribute("TaskAverageTime")]
        public decimal TaskAverageTime { 
            get { return this._TaskAverageTime; } 
            set { _TaskAverageTime = value; } 
        }

        public List<UserTaskLoadByStatusResponse> LoadByStatus
        {
            get { return this._LoadByStatus; }
            set { _LoadByStatus = value; }
        }

        [XmlAttribute("TaskCount")]
        public Int32 TaskCount
        {
            get { return this._TaskCount; }
            set { _TaskCount = value; }
        }

        public string UserName
        {
            get { return this._UserName; }
            set { _UserName = value; }
        }

        [XmlAttribute("UserId")]
        public Guid UserId
        {
            get { return this._UserId; }
            set { _UserId = value; }
        }

        /// <summary>
        /// Equality depends on UserId alone, so two responses for the same user with different
        /// counts compare equal. For example, a HashSet keeps only one entry per user, and
        /// GetHashCode matches by hashing the same id.
        /// </summary>
        public override bool Equals(object obj)
        {

            return (obj is UserTaskLoadResponse && ((UserTaskLoadResponse)obj).UserId == this.UserId);
        }

        public override int GetHashCode()
        {
            return UserId.GetHashCode();
        }
    }

    public class UserTaskLoadByStatusResponse
    {
        private Int32 _Count = 0;
        private StepStatus _TaskStatus;

        [XmlAttribute("TaskCount")]
        public int TaskCount
        {
            get { return _Count; }
            set { _Count = value; }
        }

        [XmlAttribute("TaskStatus")]
        public StepStatus TaskStatus
        {
            get { return _TaskStatus; }
            set { _TaskStatus = value; }
        }
    }
}
