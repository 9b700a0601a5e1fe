/*
 * Asks for a session to be closed, naming the tool in ToolName alongside the inherited SessionId.
 */
using System;

namespace Qframework.BackEnd.Messages.Security
{
    [Serializable]
    public class CloseSessionRequest : BaseRequestWithSession
    {
        private string _toolName;

        public string ToolName
        {
            get { return _toolName; }
            set { _toolName = value; }
        }
    }
}
