/*
 * Holds the state of one template step: an optional version id, an optional connection parameter
 * type id, the dynamic input group for the connection parameter and the typed dynamic input group
 * for parameter mappings. Each property only reads and writes its backing field, with no checks or
 * conversion.
 */
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.ViewModels.Templates.Steps;
using System;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.Steps
{
    public class ConnectionParameterAndParameterMappingsStepsViewModel
    {
        /// <summary>
        /// The nullable ids let a step exist before a version or a parameter type has been chosen.
        /// </summary>
        private Guid? _versionId;
        private Guid? _connectionParameterTypeId;

        private DynamicInputGroupPropertyModel _connectionParameterProperty;
        private DynamicInputGroupPropertyModel<ParameterMappingsViewModel> _parameterMappingsProperty;

        public Guid? VersionId { get => _versionId; set => _versionId = value; }
        public Guid? ConnectionParameterTypeId { get => _connectionParameterTypeId; set => _connectionParameterTypeId = value; }
        public DynamicInputGroupPropertyModel ConnectionParameterProperty { get => _connectionParameterProperty; set => _connectionParameterProperty = value; }
        public DynamicInputGroupPropertyModel<ParameterMappingsViewModel> ParameterMappingsProperty { get => _parameterMappingsProperty; set => _parameterMappingsProperty = value; }
    }
}
