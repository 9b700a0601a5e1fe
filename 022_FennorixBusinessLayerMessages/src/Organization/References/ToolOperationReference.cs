namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Qframework.Common;

    /// <summary>
    /// A tool operation a member or role is granted or refused.
    /// </summary>
    [Serializable]
    public class ToolOperationReference
    {
        public string ToolName { get; set; }

        public string Operation { get; set; }

        public AccessLevel AccessLevel { get; set; }
    }
}
