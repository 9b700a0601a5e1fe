using System;

namespace Fennorix.BPM.Mvc.Helpers
{
    /// <summary>
    /// Well-known ids of the designer: the step classes every template graph starts from.
    /// </summary>
    public static class CommonHelper
    {
        public static readonly Guid InitialStepClassId = new Guid("5a0c5b1e-4c1f-4b4e-9a57-0d6e3f0b0001");

        public static readonly Guid StartEventClassId = new Guid("5a0c5b1e-4c1f-4b4e-9a57-0d6e3f0b0002");
    }
}
