using Fennorix.BPM.Mvc.Models.ComponentIntegration;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// A component method the designer mapped, whose code is generated.
    /// </summary>
    public class MethodViewModel
    {
        public ComponentMethodModel Method { get; set; }

        public IntegrationComponentViewModel IntegrationComponent { get; set; }
    }
}
