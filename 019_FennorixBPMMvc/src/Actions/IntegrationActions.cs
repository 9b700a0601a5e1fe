using System;

namespace Fennorix.BPM.Mvc.Actions
{
    public class IntegrationActions : BPMActions
    {
        private static readonly Lazy<IntegrationActions> instance = new Lazy<IntegrationActions>(() => new IntegrationActions());

        public static IntegrationActions Instance => instance.Value;
    }
}
