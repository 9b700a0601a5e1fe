/*
 * Exposes a REST component as a single integration class named after the component's method.
 * GetMembers reads the component's deserialized input and output trees and turns them into
 * arguments of one RestWebServiceIntegrationCall: one Input argument per input tree entry and one
 * return argument. GenerateCode later filters on these argument directions to decide what goes
 * into the parameter dictionary and whether a result is parsed.
 */
using Fennorix.ComponentIntegration.AssemblyIntegration;
using Fennorix.ComponentIntegration.Interfaces;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.ComponentIntegration.RestWebServiceIntegration
{
    class RestWebServiceIntegrationClass : IIntegrationClass
    {
        private string _ClassName;

        public RestWebServiceIntegrationClass(string className, RestWebServiceComponent component)
        {
            _ClassName = className;
            Component = component;
        }

        public string ClassName => _ClassName;
        public IIntegrationComponent Component { get; private set; }

        /// <summary>
        /// The component's instance string followed by the class name with its dots removed.
        /// </summary>
        public string InstanceString => Component.InstanceString + ClassName.Replace(".", "");

        public IEnumerable<IIntegrationCall> GetMembers()
        {
            // A new call and a new argument set are built on every invocation, so edits to a
            // returned call do not reach later results.
            RestWebServiceIntegrationCall method = new RestWebServiceIntegrationCall(this);
            RestWebServiceComponent component = (RestWebServiceComponent)Component;
            {
                method.MemberName = component.Method;
                foreach (var param in component.Parameters)
                {
                    // Each input tree node supplies both the argument name and its dynamic type;
                    // no static DataType is set.
                    method.Arguments.Add(new AssemblyIntegrationArgument(method)
                    {
                        ArgumentDirection = ParameterDirection.Input,
                        DisplayName = param.Name,
                        Name = param.Name,
                        DynamicDataType = param,
                        DataType = null,
                    });
                }
                AssemblyIntegrationArgument returnArgument = new AssemblyIntegrationArgument(method)
                {
                    ArgumentDirection = ParameterDirection.ReturnValue,
                    DisplayName = "$return value",
                    Name = "$return value",
                    DataType = null,
                    IsReturn = true,
                };
                // A non-empty output object is wrapped under a root node named "$return value"
                // whose children are the configured trees; otherwise the return is typed as a
                // plain string.
                if (component.ReturnObject != null && component.ReturnObject.Count > 0)
                {
                    returnArgument.DynamicDataType = new ObjectTree { Name = "$return value", SubProperties = component.ReturnObject };
                }
                else
                {
                    returnArgument.DataType = typeof(string);
                }
                method.Arguments.Add(returnArgument);
            }

            return new List<IIntegrationCall>() { method };
        }
        /// <summary>
        /// The class adds no setup code of its own; the client variable comes from the component's
        /// InitializationCode.
        /// </summary>
        public string InitializationCode()
        {
            return string.Empty;
        }
        public string EndingCode()
        {
            return "";
        }
    }
}
