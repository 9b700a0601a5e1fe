/*
 * Extends a generic list request with the package scope, a session identifier, a recursion flag
 * and an invariant flag. Recursive and SessionId are XML attributes, while PackageId, Invariant
 * and PackageCorrelativeId are written as child elements by XmlSerializer.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages.Interfaces;
using Qframework.BusinessLayer.Messages.Lists;
using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    [Serializable()]
    public partial class PackageListRequest : ListRequest, IRequestWithSession, IPackageRequest
    {
		/// <summary>
		/// A const value is copied into each caller's compiled code, so changing it requires
		/// rebuilding those callers.
		/// </summary>
		public const string RelativeDatePartSeparator =  "#@@@#"; 

        private bool recursive_ = default(bool);

		[XmlAttribute]        
        public bool Recursive
        {
            get
            {
                return this.recursive_;
            }
            set
            {
                this.recursive_ = value;
            }
        }

        /// <summary>
        /// Holds the session itself because this class derives from ListRequest rather than
        /// BaseRequestWithSession, yet still implements IRequestWithSession.
        /// </summary>
        private Guid sessionId_ = default(Guid);

		[XmlAttribute]        
        public Guid SessionId
        {
            get
            {
                return this.sessionId_;
            }
            set
            {
                this.sessionId_ = value;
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

        private bool invariant_ = default(bool);

        public bool Invariant
        {
            get
            {
                return this.invariant_;
            }
            set
            {
                this.invariant_ = value;
            }
        }

        /// <summary>
        /// Settable here, unlike ChartRequest's fixed -1; starts at 0.
        /// </summary>
        private long packageCorrelativeId_;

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
