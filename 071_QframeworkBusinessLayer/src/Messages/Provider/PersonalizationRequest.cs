using System;
using Qframework.BackEnd.Messages;

namespace Qframework.BusinessLayer.Messages.Provider
{
    /// <summary>
    /// The personalization data of a page (Path) for the session's user; Data is what is stored.
    /// </summary>
    [Serializable]
    public class PersonalizationRequest : BaseRequestWithSession
    {
        public string Path { get; set; }

        public byte[] Data { get; set; }
    }
}
