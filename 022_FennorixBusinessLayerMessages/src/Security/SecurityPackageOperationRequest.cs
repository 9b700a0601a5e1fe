/*
 * Describes a package-scoped request carrying roles, operation names, a package Guid and a long
 * correlative id, and implements IPackageRequest. The two constructors differ in what they leave
 * initialized.
 */
using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Security
{
    [Serializable]
    public class SecurityPackageOperationRequest : BaseRequestWithSession, IPackageRequest
    {
        /// <summary>
        /// Leaves every field at its default, so Operations is null rather than empty, unlike the
        /// other constructor.
        /// </summary>
        public SecurityPackageOperationRequest()
        {
        }

        /// <summary>
        /// Stores the package id and roles as given (roles default to null) and creates an empty
        /// operations list; the correlative id stays 0.
        /// </summary>
        public SecurityPackageOperationRequest(Guid packageId, SecurityRoleMessage roles = null)
        {
            this.packageId = packageId;
            this.roles = roles;
            this.operations = new List<string>();
        }

        public SecurityRoleMessage Roles
        {
            get { return this.roles; }
            set { this.roles = value; }
        }
        public List<string> Operations
        {
            get { return this.operations; }
            set { this.operations = value; }
        }
        public Guid PackageId
        {
            get { return this.packageId; }
            set { this.packageId = value; }
        }
        public long PackageCorrelativeId
        {
            get { return this.packageCorrId; }
            set { this.packageCorrId = value; }
        }

        #region Private fields

        private SecurityRoleMessage roles;
        private List<string> operations;
        private Guid packageId;
        private long packageCorrId;

        #endregion
    }
}
