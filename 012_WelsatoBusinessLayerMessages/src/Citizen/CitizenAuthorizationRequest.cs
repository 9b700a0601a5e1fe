/*
 * Carries a login and password as plain strings; both are null until set.
 */
using System;
using Welsato.Common;
using Qframework.BackEnd.Messages;
using System.Xml.Serialization;


namespace Welsato.BusinessLayer.Messages.Citizen
{
    [Serializable]
    public class CitizenAuthorizationRequest
    {
        private String _Login;
        private String _Password;

        public String Login
        {
            get { return _Login; }
            set { _Login = value; }
        }
        public String Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
    }
}
