/*
 * Holds the descriptive and audit data of one package as a plain message: its ids, the container
 * it sits in, its texts, its timestamps, and the users who created, modified, checked out and own
 * it, each as a Guid with a separate display name. Every property reads and writes its own field
 * directly with no validation, so callers must keep each Guid and name pair consistent. The class
 * derives from BaseRequestWithSession and is marked Serializable. The template and version
 * messages in this namespace derive from it and reuse PackageId and ContainerId as their own
 * identifiers.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using Fennorix.BusinessLayer.Messages.Interfaces;
    using Qframework.BackEnd.Messages;
    using System;
    
    
    [Serializable()]
    public partial class SimplePackageRequestResponse : BaseRequestWithSession, IActionMessage, IPackageRequest, IComparable {
        
        /// <summary>
        /// Guid.Empty until set. SimpleTemplateVersionRequestResponse returns this value as its
        /// TemplateId, so in a version message it must hold the template's id.
        /// </summary>
        private System.Guid containerId;
        
        private string containerName;
        
        private string name;
        
        private string description;
        
        private System.DateTime timeLastModified;
        
        private System.DateTime timeCreated;
        
        /// <summary>
        /// Null when no checkout date is recorded. The non-nullable TimeCreated and
        /// TimeLastModified instead default to DateTime.MinValue when never assigned.
        /// </summary>
        private System.Nullable<System.DateTime> checkOutDate;
        
        /// <summary>
        /// Nullable, so an unset time stays distinguishable from DateTime.MinValue.
        /// </summary>
        private System.Nullable<System.DateTime> tempLastModified;
        
        private System.Guid createdBy;
        
        private System.Guid modifiedBy;
        
        /// <summary>
        /// Nothing here links CheckOutBy, CheckOutByName and CheckOutDate, so a caller changing the
        /// checkout holder must set all three itself.
        /// </summary>
        private System.Guid checkOutBy;
        
        private string createdByName;
        
        private string modifiedByName;
        
        private string checkOutByName;
        
        private System.Guid owner;
        
        private string ownerName;
        
        private bool isCheckOutCompatible;
        
        private bool notifyChanges;
        
        /// <summary>
        /// SimpleTemplateRequestResponse returns this as TemplateId and
        /// SimpleTemplateVersionRequestResponse returns it as VersionId, so in a version message it
        /// holds the version id.
        /// </summary>
        private System.Guid packageId;
        
        private string comment;

        private long packageCorrelativeId;

        public System.Guid ContainerId {
            get {
                return this.containerId;
            }
            set {
                this.containerId = value;
            }
        }

        public string ContainerName {
            get {
                return this.containerName;
            }
            set {
                this.containerName = value;
            }
        }
        
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }
        
        public string Description {
            get {
                return this.description;
            }
            set {
                this.description = value;
            }
        }
        
        public System.DateTime TimeLastModified {
            get {
                return this.timeLastModified;
            }
            set {
                this.timeLastModified = value;
            }
        }
        
        public System.DateTime TimeCreated {
            get {
                return this.timeCreated;
            }
            set {
                this.timeCreated = value;
            }
        }
        
        public System.Nullable<System.DateTime> CheckOutDate {
            get {
                return this.checkOutDate;
            }
            set {
                this.checkOutDate = value;
            }
        }
        
        public System.Nullable<System.DateTime> TempLastModified {
            get {
                return this.tempLastModified;
            }
            set {
                this.tempLastModified = value;
            }
        }
        
        public System.Guid CreatedBy {
            get {
                return this.createdBy;
            }
            set {
                this.createdBy = value;
            }
        }
        
        public System.Guid ModifiedBy {
            get {
                return this.modifiedBy;
            }
            set {
                this.modifiedBy = value;
            }
        }
        
        public System.Guid CheckOutBy {
            get {
                return this.checkOutBy;
            }
            set {
                this.checkOutBy = value;
            }
        }
        
        public string CreatedByName {
            get {
                return this.createdByName;
            }
            set {
                this.createdByName = value;
            }
        }
        
        public string ModifiedByName {
            get {
                return this.modifiedByName;
            }
            set {
                this.modifiedByName = value;
            }
        }
        
        public string CheckOutByName {
            get {
                return this.checkOutByName;
            }
            set {
                this.checkOutByName = value;
            }
        }
        
        public System.Guid Owner {
            get {
                return this.owner;
            }
            set {
                this.owner = value;
            }
        }
        
        public string OwnerName {
            get {
                return this.ownerName;
            }
            set {
                this.ownerName = value;
            }
        }
        
        public bool IsCheckOutCompatible {
            get {
                return this.isCheckOutCompatible;
            }
            set {
                this.isCheckOutCompatible = value;
            }
        }
        
        public bool NotifyChanges {
            get {
                return this.notifyChanges;
            }
            set {
                this.notifyChanges = value;
            }
        }

        /// <summary>
        /// Builds a new instance on every read, so two reads never return the same object and a
        /// caller that modifies the result does not affect other callers.
        /// </summary>
        public static SimplePackageRequestResponse RootPackageRequest {
            get {
                return new SimplePackageRequestResponse(NewPackageRequest.RootPackageId);
            }
        }
        
        public System.Guid PackageId {
            get {
                return this.packageId;
            }
            set {
                this.packageId = value;
            }
        }

        public string Comment {
            get {
                return this.comment;
            }
            set {
                this.comment = value;
            }
        }

        public long PackageCorrelativeId {
            get {
                return this.packageCorrelativeId;
            }
            set {
                this.packageCorrelativeId = value;
            }
        }

        /// <summary>
        /// Orders instances by Name through string.CompareTo, so sorting a list of packages gives
        /// culture-sensitive alphabetical order. The argument is cast directly: another type throws
        /// InvalidCastException, and a null argument or a null Name on this instance throws
        /// NullReferenceException. An argument whose Name is null sorts before this one.
        /// </summary>
        public int CompareTo(object obj) {
            return this.Name.CompareTo(((SimplePackageRequestResponse)(obj)).Name);
        }
    }
}
