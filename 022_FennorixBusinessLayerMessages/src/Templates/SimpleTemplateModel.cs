/*
 * Flat serializable description of a template: its id, key, name, description, two flags, and an
 * optional category and display order. Unlike the other messages here it has no base class, so it
 * carries no session. Every property is a direct read-write wrapper over its field with no checks.
 */
namespace Fennorix.BusinessLayer.Messages.Templates {
    using System;
    
    
    [Serializable()]
    public class SimpleTemplateModel {
        
        /// <summary>
        /// Defaults to false, like isVersion, so a model built without setting the flags reads as
        /// neither.
        /// </summary>
        private bool isBpmn;
        
        private string key;
        
        private string name;
        
        private string description;
        
        private bool isVersion;
        
        /// <summary>
        /// Stored directly here, not derived from a package id as in SimpleTemplateRequestResponse.
        /// Guid.Empty until assigned.
        /// </summary>
        private System.Guid templateId;
        
        /// <summary>
        /// Nullable, so null means no category was given, which differs from a category of 0.
        /// </summary>
        private System.Nullable<int> category;
        
        /// <summary>
        /// Null when no order is set. Callers sorting by it must decide where null entries go,
        /// because 0 is a real value.
        /// </summary>
        private System.Nullable<int> visibilityOrder;
        
        public bool IsBpmn {
            get {
                return this.isBpmn;
            }
            set {
                this.isBpmn = value;
            }
        }
        
        public string Key {
            get {
                return this.key;
            }
            set {
                this.key = value;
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
        
        public bool IsVersion {
            get {
                return this.isVersion;
            }
            set {
                this.isVersion = value;
            }
        }
        
        public System.Guid TemplateId {
            get {
                return this.templateId;
            }
            set {
                this.templateId = value;
            }
        }
        
        public System.Nullable<int> Category {
            get {
                return this.category;
            }
            set {
                this.category = value;
            }
        }
        
        public System.Nullable<int> VisibilityOrder {
            get {
                return this.visibilityOrder;
            }
            set {
                this.visibilityOrder = value;
            }
        }
    }
}
