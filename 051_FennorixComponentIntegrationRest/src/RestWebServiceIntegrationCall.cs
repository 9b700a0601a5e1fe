/*
 * Turns one configured REST call into C# source text. GenerateCode emits, in order, a dictionary
 * of input arguments, a list of URL segments, a list of headers, and a RestHelper.Invoke statement
 * on the client variable that the component's InitializationCode declares. When HasReturnValue
 * finds a bound return value, the response is parsed into a dynamic JObject, and each return
 * argument's own generated code is spliced in to read from it. All emitted variables share one
 * prefix derived from the component's instance string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.DataSource.Configuration;
using Qframework.Common;

namespace Fennorix.ComponentIntegration.RestWebServiceIntegration
{
    public class RestWebServiceIntegrationCall : IIntegrationCall
    {

        /// <summary>
        /// Starts with an empty name and an empty argument list so that
        /// RestWebServiceIntegrationClass.GetMembers can fill them after construction.
        /// </summary>
        public RestWebServiceIntegrationCall()
        {
            MemberName = "";
            Arguments = new List<IIntegrationArgument>();
        }

        public RestWebServiceIntegrationCall(IIntegrationClass componentClass) : this()
        {
            ComponentClass = componentClass;
        }


        public List<IIntegrationArgument> Arguments { get; set; }

        public IIntegrationClass ComponentClass { get; set; }

        public string MemberName { get; set; }

        /// <summary>
        /// Copying is not supported; any clone request on this type throws NotSupportedException.
        /// </summary>
        public IIntegrationCall Clone()
        {
            throw new NotSupportedException();
        }

        public virtual string GenerateCode()
        {

            // The cast requires the owning class's component to be a RestWebServiceComponent; any
            // other type throws InvalidCastException.
            RestWebServiceComponent component = (RestWebServiceComponent)ComponentClass.Component;
            string prefix = component.InstanceString.RemoveSymbols();

            string generatedCode = "";

            //////Set parameters of function
            generatedCode += $"var {prefix}Parameters = new Dictionary<string,object>();\n";
            foreach (var arg in Arguments)
            {
                // Only Input arguments become dictionary entries, keyed by argument name, with the
                // argument's own generated expression as the value.
                if (arg.ArgumentDirection == ParameterDirection.Input)
                {
                    generatedCode += $"{prefix}Parameters.Add(\"{arg.Name}\",{arg.GenerateCode()});\n";
                }
            }
            //////Set url segments of function
            generatedCode += $"var {prefix}UrlSegments = new List<KeyValuePair<string,string>>();\n";
            foreach (var arg in component.UrlSegments)
            {
                // Each configured segment name is used as both key and value, so a segment id
                // yields the pair ("id","id").
                generatedCode += $"{prefix}UrlSegments.Add(new KeyValuePair<string,string>(\"{arg}\",\"{arg}\"));\n";
            }
            generatedCode += $"var {prefix}HttpHeaders = new List<KeyValuePair<string,string>>();\n";
            foreach (HeaderModel arg in component.HttpHeaders)
            {
                // The header value is not written as a literal; the generated code resolves it at
                // run time by looking up the configured value as a parameter name through
                // GetParameterData.
                generatedCode += $"{prefix}HttpHeaders.Add(new KeyValuePair<string,string>(\"{arg.Key}\",GetParameterData(\"{arg.Value}\").Value.ToString()));\n";
            }

            string invokeMethodFormatter = "";
            if (HasReturnValue(Arguments))
            {
                // The format slots are {0} prefix, {1} client variable, {2} method name and {3}
                // HttpMethod member. With prefix P, this declares PResult from PParameters,
                // PUrlSegments and PHttpHeaders.
                invokeMethodFormatter = "dynamic {0}Result = JObject.Parse(RestHelper.Invoke({1}, \"{2}\", HttpMethod.{3},{0}Parameters,{0}UrlSegments,{0}HttpHeaders));\n";
                generatedCode += ReplaceParameters(component, prefix, invokeMethodFormatter);

                foreach (var arg in Arguments)
                {
                    if (arg.ArgumentDirection == ParameterDirection.ReturnValue)
                    {
                        string returnObjectName = prefix + "Result";
                        // The return argument's code is itself a format string, and both of its
                        // slots are filled with the result variable name. An argument whose code
                        // formats to the literal null contributes nothing.
                        string parameterName = string.Format(arg.GenerateCode(), returnObjectName, returnObjectName);
                        if (parameterName != "null")
                        {
                            generatedCode += parameterName;
                        }
                    }
                }
            }
            else
            {
                // Without a bound return value, the response is discarded and no JObject.Parse is
                // emitted.
                invokeMethodFormatter = "RestHelper.Invoke({1}, \"{2}\", HttpMethod.{3},{0}Parameters,{0}UrlSegments,{0}HttpHeaders);\n";
                generatedCode += ReplaceParameters(component, prefix, invokeMethodFormatter);
            }
            return generatedCode;
        }
        /// <summary>
        /// The client name is computed from the instance string the same way as prefix, so {0} and
        /// {1} hold the same text.
        /// </summary>
        private static string ReplaceParameters(RestWebServiceComponent component, string prefix, string invokeMethodFormatter)
        {
            return string.Format(invokeMethodFormatter, prefix, component.InstanceString.RemoveSymbols(), component.Method, component.HttpMethod.ToString());
        }
        /// <summary>
        /// True only when some ReturnValue argument is bound directly through Parameter, or has a
        /// node with a Parameter somewhere in its sub-property tree. A string-typed return
        /// argument, which GetMembers creates when no output object is configured, counts only if
        /// its own Parameter is set.
        /// </summary>
        private static bool HasReturnValue(List<IIntegrationArgument> args)
        {
            foreach (var arg in args)
            {
                if (arg.ArgumentDirection == ParameterDirection.ReturnValue)
                {
                    if (arg.Parameter != null)
                        return true;

                    if (arg.DynamicDataType == null || arg.DynamicDataType.SubProperties == null)
                        continue;

                    foreach (var subprop in arg.DynamicDataType.SubProperties)
                    {
                        if (HasSubProperties(subprop))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first search that stops at the first node carrying a Parameter; a null node counts
        /// as no match.
        /// </summary>
        private static bool HasSubProperties(ObjectTree subprops = null)
        {
            if (subprops != null)
            {
                if (subprops.Parameter != null)
                    return true;

                foreach (var child in subprops.SubProperties)
                {
                    if (HasSubProperties(child))
                        return true;
                }
            }
            return false;
        }
    }
}
