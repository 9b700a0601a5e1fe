/*
 * Bundles an operation code with a list of flow-thread requests, scoped to a package by its
 * identifier and correlative number, inside a session-bearing request. All four values are plain
 * get/set fields with no validation, so the receiver must handle an unset list and default
 * identifiers.
 */
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Organization;
using System.Xml.Serialization;
using Fennorix.BusinessLayer.Messages.Attachments;
using Fennorix.Export.Messages;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    [Serializable()]
    public partial class ThreadOperationRequest : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Defaults to the enum's zero value, so an unset request still carries a valid-looking
        /// operation.
        /// </summary>
        private ThreadOperationType operation_ = default(ThreadOperationType);

        public ThreadOperationType Operation
        {
            get
            {
                return this.operation_;
            }
            set
            {
                this.operation_ = value;
            }
        }

        /// <summary>
        /// Not initialised: Threads is null until a caller assigns a list.
        /// </summary>
        private List<FlowThreadRequest> threads_;

        public List<FlowThreadRequest> Threads
        {
            get
            {
                return this.threads_;
            }
            set
            {
                this.threads_ = value;
            }
        }

        private Guid packageId_ = default(Guid);

        public Guid PackageId
        {
            get
            {
                return this.packageId_;
            }
            set
            {
                this.packageId_ = value;
            }
        }

        /// <summary>
        /// Starts at 0 until a caller sets it.
        /// </summary>
        private long packageCorrelativeId_ = default(long);

        public long PackageCorrelativeId
        {
            get
            {
                return this.packageCorrelativeId_;
            }
            set
            {
                this.packageCorrelativeId_ = value;
            }
        }
    }
}
