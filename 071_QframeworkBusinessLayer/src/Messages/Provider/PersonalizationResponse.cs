using System;

namespace Qframework.BusinessLayer.Messages.Provider
{
    [Serializable]
    public class PersonalizationResponse
    {
        public string Path { get; set; }

        /// <summary>
        /// Sent as raw bytes; XML serialization writes a byte array as base64.
        /// </summary>
        public byte[] Data { get; set; }
    }
}
