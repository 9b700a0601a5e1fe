/*
 * Request message that carries one Guid, DataId, and extends BaseRequestWithSession while
 * implementing ITemplateDataRequest.
 */
using System;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.BusinessLayer.Models;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The Serializable attribute lets runtime serializers write the private dataId field, so the
    /// Guid goes along with the request object.
    /// </summary>
    [Serializable()]
            public class TemplateDataRequest : BaseRequestWithSession, ITemplateDataRequest
            {
                private Guid dataId;

                /// <summary>
                /// Pass-through property with no validation, so any Guid value is stored as given.
                /// </summary>
                public Guid DataId
                {
                    get
                    {
                        return this.dataId;
                    }

                    set
                    {
                        this.dataId = value;
                    }
                }
            }
}
