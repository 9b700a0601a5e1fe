using System;

namespace Fennorix.Bpmn.Configuration.Events
{
    /// <summary>
    /// Waits for a signal; it inherits stage settings from the intermediate event base.
    /// </summary>
    [Serializable]
    public class CatchSignalIntermediateEventConfiguration : IntermediateEventConfiguration
    {
        /// <summary>
        ///     The id of the step awaiting a signal.
        /// </summary>
        public Guid WaitForTemplateStepId { get; set; }


        /// <summary>
        ///     Specifies the forward action if the signal is already thrown.
        /// </summary>
        public bool ContinueIfThrown { get; set; }

        /// <summary>
        ///     If specified it indicates the signal is to be thrown by an external application.
        /// </summary>
        public bool WaitForExternalSignal { get; set; }
    }
}
