using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Models;
using Fennorix.Common;
using Fennorix.ComponentIntegration.Interfaces;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The process designer's component integrations: the component classes of the tenant's
    /// catalog, the methods of a configured component and the code of a template operation that
    /// calls them, made by the components' own generators (050, 051, 052).
    /// </summary>
    public partial class WebSiteController
    {
        [HttpGet]
        [Session(ToolOperation.WebSite)]
        public List<IntegrationComponentDescriptorModel> GetIntegrationComponentClasses()
        {
            // The class's id becomes IntegrationComponentId. AssemblyName and DesignTypeName are
            // what CreateComponent later joins into the type to load.
            return new TemplateIntegrationClassAction(ActionId).GetTemplateIntegrationClasses(new SimplePackageRequestResponse()).TemplateIntegrationClasses
                .ConvertAll(c => new IntegrationComponentDescriptorModel
                {
                    IntegrationComponentId = c.TemplateIntegrationClassId,
                    DisplayName = c.FriendlyName,
                    DesignViewName = c.DesignViewName,
                    AssemblyName = c.AssemblyName,
                    DesignTypeName = c.DesignTypeName
                });
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public Dictionary<string, List<IntegrationMethod>> GetIntegrationComponentMethods(IntegrationMethodRequest req)
        {
            // The map is keyed by class name, so two classes of one component with the same
            // ClassName make ToDictionary throw an ArgumentException.
            return CreateComponent(req).Classes.ToDictionary(c => c.ClassName, c => c.GetMembers().Select(m => new IntegrationMethod
            {
                Name = m.MemberName,
                Arguments = m.Arguments.ConvertAll(a => new IntegrationArgument { Name = a.Name, DisplayName = a.DisplayName, ArgumentDirection = a.ArgumentDirection, IsReturn = a.IsReturn, Parameter = a.Parameter, DynamicDataType = a.DynamicDataType })
            }).ToList());
        }

        [HttpPost]
        [Session(ToolOperation.WebSite)]
        public string GetIntegrationOperationCode(List<IntegrationMethodRequest> req)
        {
            var usings = new List<string>();
            var code = new StringBuilder();
            foreach (IntegrationMethodRequest method in req)
            {
                IIntegrationComponent component = CreateComponent(method);
                // First throws InvalidOperationException when no class has a member of that name.
                // When several classes do, the first class's member is used.
                IIntegrationCall call = component.Classes.SelectMany(c => c.GetMembers()).First(m => m.MemberName == method.Method.Name);
                foreach (IIntegrationArgument argument in call.Arguments)
                {
                    IntegrationArgument mapped = method.Method.Arguments.Find(a => a.Name == argument.Name);
                    if (mapped != null)
                    {
                        // An argument the request does not name keeps the component's own values.
                        // A named one always takes the request's Parameter, even a null one, but
                        // keeps its own DynamicDataType when the request sends none.
                        argument.Parameter = mapped.Parameter;
                        argument.DynamicDataType = mapped.DynamicDataType ?? argument.DynamicDataType;
                    }
                }
                // Except also drops repeats within the component's own list, so each using appears
                // once, in first-seen order.
                usings.AddRange(component.UsingCode().Except(usings));
                // Each call is wrapped as component start, class start, call, class ending and
                // component ending, so successive methods form separate nested blocks.
                code.Append(component.InitializationCode()).Append(call.ComponentClass.InitializationCode()).Append(call.GenerateCode())
                    .Append(call.ComponentClass.EndingCode()).Append(component.EndingCode());
            }
            // Usings come one per line, then the code. For example, usings "using A;" and "using
            // B;" give using A;, a newline, using B;, a newline, then the code. An empty request
            // gives a lone newline.
            return string.Join("\n", usings) + "\n" + code;
        }

        /// <summary>
        /// The catalog's component type, configured by the designer's settings.
        /// </summary>
        private static IIntegrationComponent CreateComponent(IntegrationMethodRequest req)
        {
            // With throwOnError set, a name that does not resolve throws instead of returning
            // null.
            Type type = Type.GetType(req.IntegrationComponent.DesignTypeName + ", " + req.IntegrationComponent.AssemblyName, true);
            // The arguments are null and the configuration, so the type needs a two-argument
            // constructor whose first parameter accepts null.
            return (IIntegrationComponent)Activator.CreateInstance(type, null, req.ParameterConfiguration);
        }

        /// <summary>
        /// A component configured by the designer and the method of it mapped to the template's data.
        /// </summary>
        public class IntegrationMethodRequest
        {
            public IntegrationComponentDescriptorModel IntegrationComponent { get; set; }

            public Dictionary<string, string> ParameterConfiguration { get; set; }

            public IntegrationMethod Method { get; set; }
        }

        public class IntegrationMethod
        {
            public string Name { get; set; }

            /// <summary>
            /// Starts empty so that Find in GetIntegrationOperationCode has a list when the request
            /// omits Arguments.
            /// </summary>
            public List<IntegrationArgument> Arguments { get; set; } = new List<IntegrationArgument>();
        }

        public class IntegrationArgument
        {
            public string Name { get; set; }

            public string DisplayName { get; set; }

            public ParameterDirection? ArgumentDirection { get; set; }

            public bool IsReturn { get; set; }

            public IntegrationParameter Parameter { get; set; }

            public ObjectTree DynamicDataType { get; set; }
        }
    }
}
