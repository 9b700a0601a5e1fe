using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Creates a template from a pattern, optionally as BPMN, under the container or at the root.
    /// </summary>
    [Serializable]
    public class NewTemplateRequest : NewPackageRequest
    {
        private Guid _templatePatternId;
        private bool _isBpmn;
        /// <summary>
        /// Defaults to false, so the template goes to the root package unless this is set.
        /// </summary>
        private bool _createParentPackage;
        /// <summary>
        /// Template pattern from which creation is to be made
        /// </summary>
        public Guid TemplatePatternId { get => _templatePatternId; set => _templatePatternId = value; }

        /// <summary>
        /// Propiedad que determina si plantilla es BPMN.
        /// </summary>
        public bool IsBpmn { get => _isBpmn; set => _isBpmn = value; }

        /// <summary>
        /// true for create the package as a child of current package; false to force create the package in the root package, default value is false.
        /// </summary>
        public bool CreateParentPackage { get => _createParentPackage; set => _createParentPackage = value; }
    }
}
