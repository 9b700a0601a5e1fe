using System;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class BuiltInIntegrationActions : BPMActions
    {
        /// <summary>
        /// Lazy builds the one instance on the first read of Instance. Its default mode lets only
        /// one thread run the factory.
        /// </summary>
        private static readonly Lazy<BuiltInIntegrationActions> instance = new Lazy<BuiltInIntegrationActions>(() => new BuiltInIntegrationActions());

        public static BuiltInIntegrationActions Instance => instance.Value;
    }
}
