using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A role of a flow with its members.
    /// </summary>
    [Serializable]
    public class RoleMessage : RoleMessageBase
    {

    }
}
