/*
 * Narrows a package list request to one work queue, adding its identifier as an XML attribute and
 * inheriting session, package and flag settings from PackageListRequest.
 */
using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    [Serializable()]
    public partial class WorkQueueTasksToListRequest : PackageListRequest, IWorkQueueRequest
    {
        private Guid workQueueId_ = default(Guid);

		[XmlAttribute]        
        public Guid WorkQueueId
        {
            get
            {
                return this.workQueueId_;
            }
            set
            {
                this.workQueueId_ = value;
            }
        }
    }
}
