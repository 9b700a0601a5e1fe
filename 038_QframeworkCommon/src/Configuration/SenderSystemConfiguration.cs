/*
 * Holds a single Microsoft client identifier in a serializable class.
 */
using System;

namespace Qframework.Common.Configuration
{
    [Serializable]
    public class SenderSystemConfiguration
    {
        public string MicrosoftClientId { get; set; }
    }
}
