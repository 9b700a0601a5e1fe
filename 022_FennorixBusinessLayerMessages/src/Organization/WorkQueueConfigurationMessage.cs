/*
 * Work-queue settings. They cover an optional validity window, flags for which events trigger
 * notifications, and an explicit list of members to notify. The window bounds are nullable, so
 * either one can be left unset.
 */
using System;
using Qframework.Common;
using Fennorix.Common.Settings;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class WorkQueueConfigurationMessage
    {
        public bool DefinesValidity { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public bool NotifiesNewTasks { get; set; }
        public bool NotifiesSignature { get; set; }
        public bool NotifiesTimeActions { get; set; }
        public bool DefinesMembersToNotify { get; set; }
        /// <summary>
        /// This list is a separate property from DefinesMembersToNotify, and nothing here ties one
        /// to the other.
        /// </summary>
        public List<SimpleSecurityMemberMessage> MembersToNotify { get; set; }
    }
}
