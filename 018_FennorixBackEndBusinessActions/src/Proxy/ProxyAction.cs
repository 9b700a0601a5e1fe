using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Security;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.BusinessLayer.Messages.Proxy;
using Qframework.Common;

namespace Fennorix.BackEnd.BusinessActions.Proxy
{
    /// <summary>
    /// Writes the C# source of a client class with one method per operation the back end
    /// publishes, each calling it through a Qframework.Client.IActionDispatcher.
    /// </summary>
    public class ProxyAction : BaseActionWithSession
    {
        public ProxyAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// The source as UTF-8 bytes; operations whose gateway type does not load are left out.
        /// </summary>
        public byte[] GetCSharpActionsProxy(ProxyRequest req)
        {
            // Empty or null class and namespace names fall back to ActionsProxy and
            // Fennorix.Client.
            string className = string.IsNullOrEmpty(req.ClassName) ? "ActionsProxy" : req.ClassName;
            var source = new StringBuilder();
            source.AppendLine("namespace " + (string.IsNullOrEmpty(req.Namespace) ? "Fennorix.Client" : req.Namespace));
            source.AppendLine("{");
            source.AppendLine("    public class " + className);
            source.AppendLine("    {");
            source.AppendLine("        private readonly Qframework.Client.IActionDispatcher dispatcher;");
            source.AppendLine();
            source.AppendLine("        public " + className + "(Qframework.Client.IActionDispatcher dispatcher)");
            source.AppendLine("        {");
            source.AppendLine("            this.dispatcher = dispatcher;");
            source.AppendLine("        }");
            foreach (XmlNode action in BackEndConfiguration.Instance.GetSection("actions"))
            {
                // The ?? keeps a null type attribute away from Type.GetType, which throws on null;
                // with throwOnError false an unknown type gives null and the action is skipped.
                Type gateway = Type.GetType(XmlHelper.GetAttributeValue(action, "type") ?? string.Empty, false);
                MethodInfo method = gateway == null ? null : gateway.GetMethod(XmlHelper.GetAttributeValue(action, "entryPoint"));
                // Only one-parameter entry points get a method, since the generated call passes a
                // single req to the dispatcher.
                if (method == null || method.GetParameters().Length != 1)
                    continue;
                string name = XmlHelper.GetAttributeValue(action, "name");
                string returned = TypeName(method.ReturnType);
                source.AppendLine();
                source.AppendLine("        public " + returned + " " + name + "(" + TypeName(method.GetParameters()[0].ParameterType) + " req)");
                source.AppendLine("        {");
                // A void operation is dispatched with typeof(void), with no cast and no return.
                source.AppendLine("            " + (method.ReturnType == typeof(void) ? "" : "return (" + returned + ")")
                                  + "dispatcher.ExecuteSync(\"" + name + "\", req, typeof(" + returned + "));");
                source.AppendLine("        }");
            }
            source.AppendLine("    }");
            source.AppendLine("}");
            // Encoding.UTF8.GetBytes writes no byte order mark.
            return Encoding.UTF8.GetBytes(source.ToString());
        }

        private static string TypeName(Type type)
        {
            if (type == typeof(void))
                return "void";
            // Names are fully qualified with global:: so the generated namespace cannot hide them;
            // nested '+' becomes '.', and a generic's backtick arity is cut. Example: List<Guid>
            // becomes global::System.Collections.Generic.List<global::System.Guid>.
            string name = "global::" + (type.IsGenericType ? type.GetGenericTypeDefinition().FullName.Split('`')[0] : type.FullName).Replace('+', '.');
            return type.IsGenericType ? name + "<" + string.Join(", ", type.GetGenericArguments().Select(TypeName)) + ">" : name;
        }
    }
}
