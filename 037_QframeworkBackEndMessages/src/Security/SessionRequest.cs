/*
 * Carries what a client sends to open a session: culture names, credential bytes, tool name and
 * version, client version, addresses and tenant. Under XmlSerializer the members marked
 * XmlAttribute become attributes of one element, and Credentials becomes a child element.
 */
using System;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Qframework.BackEnd.Messages.Security
{
    [Serializable]
    public class SessionRequest
    {
        private string _cultureName;

        [XmlAttribute]
        public string CultureName
        {
            get { return _cultureName; }
            set { _cultureName = value; }
        }

        private string _uiCultureName;

        [XmlAttribute]
        public string UICultureName
        {
            get { return _uiCultureName; }
            set { _uiCultureName = value; }
        }

        private byte[] _credentials;

        /// <summary>
        /// XmlSerializer writes this byte array as base64 text inside its own element.
        /// </summary>
        [XmlElement]
        public byte[] Credentials
        {
            get { return _credentials; }
            set { _credentials = value; }
        }

        private string _toolName;

        [XmlAttribute]
        public string ToolName
        {
            get { return _toolName; }
            set { _toolName = value; }
        }

        private string _toolVersion;

        [XmlAttribute]
        public string ToolVersion
        {
            get { return _toolVersion; }
            set { _toolVersion = value; }
        }

        private bool _singleToolSession;

        [XmlAttribute]
        public bool SingleToolSession
        {
            get { return _singleToolSession; }
            set { _singleToolSession = value; }
        }

        #region Extended properties

        private string _clientVersionText;

        /// <summary>
        /// Text form of the client version that gets serialized; ClientVersion parses it on read
        /// and fills it on write.
        /// </summary>
        public string ClientVersionText
        {
            get { return _clientVersionText; }
            set { _clientVersionText = value; }
        }

        /// <summary>
        /// Both serializers skip this computed property, so only ClientVersionText is sent.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public Version ClientVersion
        {
            // Parses the text on every read, so "2.1.5" gives Major 2, Minor 1 and Build 5. Null
            // or empty text gives null, and text that Version cannot parse throws.
            get
            {
                if(!string.IsNullOrEmpty(_clientVersionText))
                    return new Version(_clientVersionText);
                else
                    return null;
            }
            // Stores value.ToString(), so new Version(2, 1, 5) becomes "2.1.5". Assigning null
            // throws NullReferenceException, so reset ClientVersionText directly to make the
            // getter return null.
            set
            {
                _clientVersionText = value.ToString();
            }
        }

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
        /// XmlSerializer writes the Guid as an attribute; an unset tenant stays Guid.Empty.
        /// </summary>
        private Guid _tenantId;

        [XmlAttribute]
        public Guid TenantId
        {
            get { return _tenantId; }
            set { _tenantId = value; }
        }

        #endregion Extended properties
    }
}
