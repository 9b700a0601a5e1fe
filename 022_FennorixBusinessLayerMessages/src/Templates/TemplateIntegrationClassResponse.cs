using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// Defines a list of integration class inside the xml file
    /// </summary>
    [Serializable]
    public class TemplateIntegrationClassResponse
    {
        /// <summary>
        /// Integration Classes
        /// </summary>
        private readonly List<TemplateIntegrationClass> _templateIntegrationClasses = new List<TemplateIntegrationClass>();

        /// <summary>
        /// default constructor
        /// </summary>
        public TemplateIntegrationClassResponse()
        {

        }

        /// <summary>
        /// List of Template Integration Classes
        /// </summary>
        public List<TemplateIntegrationClass> TemplateIntegrationClasses
        {
            // The property is get-only, so callers fill the list in place rather than replacing
            // it, and it is never null on a new instance.
            get
            {
                return _templateIntegrationClasses;
            }
        }

        /// <summary>
        /// Defines an integration class inside the xml file
        /// </summary>
        [Serializable]
        public class TemplateIntegrationClass : IAssemblyInfo
        {
            /// <summary>
            /// Name of the View
            /// </summary>
            public string DesignViewName { get; set; }

            /// <summary>
            /// Unique Id for the integration class inside the XML - must be the same as in the DB
            /// </summary>
            public Guid TemplateIntegrationClassId { get; set; }

            /// <summary>
            /// Assembly name for the class
            /// </summary>
            public string AssemblyName { get; set; }

            /// <summary>
            /// Assembly version for the class
            /// </summary>
            public string AssemblyVersion { get; set; }

            /// <summary>
            /// The Type name
            /// </summary>
            public string DesignTypeName { get; set; }

            /// <summary>
            /// Friendly name of the class
            /// </summary>
            public string FriendlyName { get; set; }

            /// <summary>
            /// Equality rests on TemplateIntegrationClassId alone, so two entries with the same id
            /// but different names or assembly details count as equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                // Null or any other type gives false, so comparing against null never throws.
                if (obj is TemplateIntegrationClass)
                {
                    return ((TemplateIntegrationClass)obj).TemplateIntegrationClassId.Equals(TemplateIntegrationClassId);
                }
                else
                {
                    return false;
                }
            }

            /// <summary>
            /// The hash uses the same id as Equals, which keeps hash-based sets and dictionaries
            /// consistent; changing the id after insertion would leave the entry in the wrong
            /// bucket.
            /// </summary>
            public override int GetHashCode()
            {
                return TemplateIntegrationClassId.GetHashCode();
            }
        }
    }
}
