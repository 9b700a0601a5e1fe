/*
 * A session-bound template data request that pairs a string Value with the Guid DataId of the item
 * it refers to, and holds no logic of its own.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplateDataItemDescriptionRequest : BaseRequestWithSession, ITemplateDataRequest
    {
        public string Value { get; set; }

        public Guid DataId { get; set; }
    }
}
