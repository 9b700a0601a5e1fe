/*
 * Session-bound request that carries work-queue settings for one organization node and checks
 * whether the settings' validity window covers the current UTC time.
 */
using System;
using Fennorix.Common.Settings;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class WorkQueueConfigurationRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        [XmlAttribute()]
        public System.Guid NodeId { get; set; }

        public WorkQueueConfigurationMessage WorkQueueConfiguration { get; set; }

        public bool IsValid()
        {
            // Without settings, or when they define no window, the request always counts as valid.
            if (WorkQueueConfiguration != null && WorkQueueConfiguration.DefinesValidity)
            {
                var dtNow = TimestampFactory.Instance.UTCNow;
                // Lifted comparisons against a null bound give false, so an unset ValidFrom or
                // ValidTo makes the request invalid. Both bounds are inclusive; a time exactly
                // equal to ValidTo still passes.
                return Equals(dtNow >= WorkQueueConfiguration.ValidFrom, true) &&
                    Equals(dtNow <= WorkQueueConfiguration.ValidTo, true);
            }
            return true;
        }

        public override bool Equals(object obj)
        {
            // obj is cast and its NodeId compared only after base equality holds, because &&
            // short-circuits.
            return base.Equals(obj) && NodeId == ((WorkQueueConfigurationRequest)obj).NodeId;
        }

        public override int GetHashCode()
        {
            // Hashing only NodeId keeps equal objects on equal hashes, since equality requires
            // matching NodeIds.
            return NodeId.GetHashCode();
        }
    }
}
