using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Interfaces;
using Fennorix.Steps.Configuration.Scripting;
using Fennorix.Steps.RunTime.RemoteScripting;
using Fennorix.Steps.RunTime.Scripting;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.Steps.RunTime.Integrations
{
    /// <summary>
    /// Runs the integration a step names: the production operation of the template's stored
    /// integration, whose code runs as a script step's on the thread, each integration parameter
    /// bound to the flow data or the value the step maps it to.
    /// </summary>
    public class IntegrationRunner
    {
        private readonly IIntegrationConfig configuration;
        private readonly Guid actionId;
        private readonly Guid tenantId;
        private readonly FlowThread thread;
        private readonly DataAccessContext readContext;
        private readonly DataAccessContext writeContext;

        public IntegrationRunner(IIntegrationConfig configuration, Guid actionId, Guid tenantId, FlowThread thread, DataAccessContext readContext, DataAccessContext writeContext)
        {
            this.configuration = configuration;
            this.actionId = actionId;
            this.tenantId = tenantId;
            this.thread = thread;
            this.readContext = readContext;
            this.writeContext = writeContext;
        }

        public void Execute()
        {
            // The built-in integrations are the installation's catalog, which is not stored here.
            if (configuration.IsBuiltIn)
                throw new NotSupportedException("Built-in integrations are not stored.");
            // A missing integration record throws ObjectNotFoundException naming its id.
            TemplateIntegration integration = DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(tenantId).GetItem(configuration.IntegrationId, readContext)
                ?? throw new ObjectNotFoundException("TemplateIntegration " + configuration.IntegrationId);
            var definition = (TemplateIntegrationConfiguration)SerializationUtility.XmlToObject(integration.Configuration, typeof(TemplateIntegrationConfiguration));
            // Only the production operation runs; if no version carries that name,
            // FunctionalException names the integration and the operation.
            TemplateIntegrationOperation operation = definition.OperationVersions.Find(o => o.OperationName == definition.ProductionOperationName)
                ?? throw new FunctionalException(integration.Name + ": " + definition.ProductionOperationName);

            // The bindings are added to the thread's context before the code runs with it.
            ThreadContext context = ScriptingCompiler.GetContext(thread, tenantId);
            foreach (IntegrationParameterMapping mapping in configuration.ParameterMappings)
            {
                // A mapping whose id matches no definition parameter leaves the name null, and the
                // binding is still added.
                string name = definition.Parameters.Find(p => p.Id == mapping.IntegrationParameterId)?.Name;
                // A non-empty source id binds the parameter to that flow data; Guid.Empty passes
                // the mapped Value instead.
                if (mapping.ParameterSourceId != Guid.Empty)
                    context.MappedParameters.Add(new ParameterMapping { ParameterName = name, DataId = mapping.ParameterSourceId });
                else
                    context.Parameters.Add(new Parameter { Name = name, Value = mapping.Value });
            }
            // The script is tagged "Integration" followed by the integration id as 32 digits
            // without dashes.
            ExternalCodeExecuterClient.RunScriptCode(new RunHost(actionId, thread, tenantId, readContext, writeContext), thread, context,
                operation.OperationCode, operation.OperationLanguage, "Integration" + integration.Id.ToString("N"));
        }
    }
}
