using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Message for the automated creation of a template.
    /// </summary>
    [Serializable]
    public class NewAIGeneratedTemplateRequest : NewPackageRequest
    {
        /// <summary>
        /// Carries the full template model, fields included, so the template is built from it
        /// rather than from a pattern.
        /// </summary>
        private TemplateRequestResponse _templateModel;
        /// <summary>
        /// Defaults to false, so the package is created at the root unless the caller opts in.
        /// </summary>
        private bool _createParentPackage;
        /// <summary>
        /// Model of the template to control the fields and their properties
        /// </summary>
        public TemplateRequestResponse TemplateModel
        {
            get => _templateModel;
            set => _templateModel = value;
        }

        /// <summary>
        /// true for create the package as a child of current package; false to force create the package in the root package, default value is false.
        /// </summary>
        public bool CreateParentPackage { get => _createParentPackage; set => _createParentPackage = value; }
    }
}
