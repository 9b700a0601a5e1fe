/*
 * Delegates a flow step to a list of addressee Guids, with a subject, a target step and a flag to
 * also delegate roles.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.Web.ServicesAPI.Messages
{
    [Serializable]
    public class DelegationRequest
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public List<Guid> Addressees { get; set; }
        public string Subject { get; set; }
        public bool DelegateRoles { get; set; }
    }
}
