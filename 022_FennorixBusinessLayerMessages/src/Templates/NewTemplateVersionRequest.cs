/*
 * Extends the new-package request with a template pattern id, a template version pattern id and a
 * BPMN flag; the container, name and correlative id come from the base class.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class NewTemplateVersionRequest : NewPackageRequest
    {
        private Guid _templatePatternId;
        private Guid _templateVersionPatternId;
        private bool _isBpmn;

        public Guid TemplatePatternId { get => _templatePatternId; set => _templatePatternId = value; }
        public Guid TemplateVersionPatternId { get => _templateVersionPatternId; set => _templateVersionPatternId = value; }

        /// <summary>
        /// Propiedad que determina si plantilla es BPMN.
        /// </summary>
        public bool IsBpmn { get => _isBpmn; set => _isBpmn = value; }
    }
}
