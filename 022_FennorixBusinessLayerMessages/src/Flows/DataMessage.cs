using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A data item of a flow with its name and values.
    /// </summary>
    [Serializable]
    public class DataMessage : DataMessageBase
    {
    }
}
