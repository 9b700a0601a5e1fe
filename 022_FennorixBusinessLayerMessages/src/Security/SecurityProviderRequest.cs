/*
 * Serializable request message that adds a tool name and a SecurityProviderMessage payload to the
 * members inherited from BaseRequestWithSession.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    [Serializable]
    public class SecurityProviderRequest : BaseRequestWithSession, IToolRequest
    {
        string _toolName;
        public string ToolName
        {
            get { return _toolName; }
            set { _toolName = value; }
        }
        /// <summary>
        /// Nothing here initializes this field, so Providers stays null until a caller assigns it.
        /// </summary>
        SecurityProviderMessage _providers;
        public SecurityProviderMessage Providers
        {
            get { return _providers; }
            set { _providers = value; }
        }
    }
}
