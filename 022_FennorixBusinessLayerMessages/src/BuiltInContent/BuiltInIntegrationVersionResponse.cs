/*
 * Response describing one integration version: its parameters, its script code and scripting
 * language, default and broken flags, and links to its integration, connection parameter type and
 * documentation.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class BuiltInIntegrationVersionResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Parameters has no initialiser, so it stays null unless the producer sets it.
        /// </summary>
        public List<ParameterMessage> Parameters { get; set; }
        public Guid ConnectionParameterTypeId { get; set; }
        public bool IsDefault { get; set; }
        public bool IsBroken { get; set; }
        public ScriptingLanguage ScriptingLanguage { get; set; }
        public string Code { get; set; }
        public Guid IntegrationId { get; set; }
        public string DocumentationLink { get; set; }
    }
}
