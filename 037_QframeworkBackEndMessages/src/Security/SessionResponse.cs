/*
 * Holds what comes back for an opened session: session and user identifiers, expiry, culture
 * names, theme, tenant, security descriptor strings, a map of authorized tools to role strings,
 * and the user's email and profile-picture flag.
 */
using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Qframework.BackEnd.Messages.Security
{
    [Serializable]
    public class SessionResponse
    {
        private string _ipAddress;

        public string IPAddress
        {
            get { return _ipAddress; }
            set { _ipAddress = value; }
        }

        private string _macAddress;

        public string MacAddress
        {
            get { return _macAddress; }
            set { _macAddress = value; }
        }

        /// <summary>
        /// Stays null until assigned. The getter returns the same array, so a caller that changes
        /// its elements changes this response's contents.
        /// </summary>
        private string[] _securityDescriptor;

        public string[] SecurityDescriptor
        {
            get { return _securityDescriptor; }
            set { _securityDescriptor = value; }
        }

        private string _userName;

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _cultureName;

        public string CultureName
        {
            get { return _cultureName; }
            set { _cultureName = value; }
        }

        private string _uiCultureName;

        public string UICultureName
        {
            get { return _uiCultureName; }
            set { _uiCultureName = value; }
        }

        /// <summary>
        /// An unset expiry stays DateTime.MinValue, and an unset SessionId, UserId or TenantId
        /// stays Guid.Empty.
        /// </summary>
        private DateTime _sessionExpiresOn;

        public DateTime SessionExpiresOn
        {
            get { return _sessionExpiresOn; }
            set { _sessionExpiresOn = value; }
        }

        private Guid _sessionId;

        public Guid SessionId
        {
            get { return _sessionId; }
            set { _sessionId = value; }
        }

        private Guid _userId;

        public Guid UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _theme;

        public string Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        private Guid _tenantId;

        public Guid TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        /// <summary>
        /// The backing field's name differs from the property's: AuthorizedTools reads and writes
        /// _toolsRolesMap. Dictionary keys are unique, so each tool maps to a single role string.
        /// Binary serialization records the field name, not the property name.
        /// </summary>
        private Dictionary<FennorixWebTool, string> _toolsRolesMap;

        public Dictionary<FennorixWebTool, string> AuthorizedTools
        {
            get { return _toolsRolesMap; }
            set { _toolsRolesMap = value; }
        }

        #region Extended Properties

        public string UserEmail { get; set; }
        
        public bool UseGravatarForProfilePicture { get; set; }

        #endregion Extended Properties
    }
}
