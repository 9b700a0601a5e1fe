namespace Fennorix.Sharepoint.WebParts.BusinessLayer.wsOrganization {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class UserMessage {
        
        private System.Guid idField;
        
        private string nameField;
        
        private string emailField;
        
        private ExtendedPropertyMessage[] extendedPropertiesField;
        
        private bool enabledField;
        
        private System.Guid nodeIdField;
        
        private string descriptionField;
        
        private System.Guid securityProviderIdField;
        
        private string loginNameField;
        
        private System.Guid calendarIdField;
        
        private NotifierMessage[] notificationServicesField;
        
        private SecurityRoleMessage[] securityRolesField;
        
        private SubstitutionMessage[] substitutionsField;
        
        private string iMAddressField;
        
        private string ldapPathField;
        
        public System.Guid Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public ExtendedPropertyMessage[] ExtendedProperties {
            get {
                return this.extendedPropertiesField;
            }
            set {
                this.extendedPropertiesField = value;
            }
        }
        
        public bool Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        public System.Guid NodeId {
            get {
                return this.nodeIdField;
            }
            set {
                this.nodeIdField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        public System.Guid SecurityProviderId {
            get {
                return this.securityProviderIdField;
            }
            set {
                this.securityProviderIdField = value;
            }
        }
        
        public string LoginName {
            get {
                return this.loginNameField;
            }
            set {
                this.loginNameField = value;
            }
        }
        
        public System.Guid CalendarId {
            get {
                return this.calendarIdField;
            }
            set {
                this.calendarIdField = value;
            }
        }
        
        public NotifierMessage[] NotificationServices {
            get {
                return this.notificationServicesField;
            }
            set {
                this.notificationServicesField = value;
            }
        }
        
        public SecurityRoleMessage[] SecurityRoles {
            get {
                return this.securityRolesField;
            }
            set {
                this.securityRolesField = value;
            }
        }
        
        public SubstitutionMessage[] Substitutions {
            get {
                return this.substitutionsField;
            }
            set {
                this.substitutionsField = value;
            }
        }
        
        public string IMAddress {
            get {
                return this.iMAddressField;
            }
            set {
                this.iMAddressField = value;
            }
        }
        
        public string LdapPath {
            get {
                return this.ldapPathField;
            }
            set {
                this.ldapPathField = value;
            }
        }
    }
}
