/*
 * Flow step that edits the dossier linked to the flow on the Welsato service. Execute fetches the
 * latest editable dossier message for the flow id, overwrites fields with mapped flow data through
 * ApplyDossierMappings, and sends the changed message back with "EditDossier". Failures are
 * appended to the thread's error message and lead to the "Error" connection; exceptions other than
 * TechnicalException are also traced.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Steps.Configuration;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;
using Welsato.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.BusinessLayer.Flows;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.Configuration;
using Qframework.Client;
using Qframework.Common.Exceptions;
using Qframework.Common;
using Welsato.Common;

namespace Welsato.Steps.RunTime
{
    [Fennorix.Steps.RunTime.Interfaces.ManageData]
    public class StepEditDossier : StepBase
    {
        private ActionDispatcherFactory _actionDispatcherFactory;

        public StepEditDossier()
            : base(new Welsato.Steps.Configuration.StepEditDossierConfig())
        {           
            _actionDispatcherFactory = new ActionDispatcherFactory();
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            try
            {
                base.BeginExecute(thread);

                XmlNode serviceNode = SystemConfiguration.Instance.GetExternalServiceConfigurationNode("Welsato");
                IActionDispatcher disp = _actionDispatcherFactory.GetDispatcher(serviceNode);
                FlowRequest reqFlow = new FlowRequest(thread.FlowId);
                // Starting from the service's message means fields without a mapping keep their
                // current values when the message is sent back.
                DossierMessage dossier = disp.ExecuteSync<DossierMessage>("GetLatestDossierEditMessage", reqFlow);

                //Update the dossier
                StepEditDossierConfig config = (StepEditDossierConfig)Configuration;
                ApplyDossierMappings(dossier, thread.Flow, config.DataMappings);
                // The response is not examined; once this call returns, the step continues through
                // "OK".
                disp.ExecuteSync<DossierResponse>("EditDossier", dossier);

                return new FlowStepConnection("OK");
            }
            catch (Exception ex)
            {
                thread.ErrorMessage.AppendLine(ex.Message);

                // TechnicalException is only recorded on the thread; other exceptions are also
                // traced.
                if (ex is TechnicalException == false)
                    Tracer.Instance.Trace(ex);

                return new FlowStepConnection("Error");
            }
        }

        
        /// <summary>
        /// Overwrites dossier fields from flow data. Single-field lookups use only mappings with
        /// container id Guid.Empty, and a field with no mapping or no flow data keeps its value.
        /// </summary>
        internal static void ApplyDossierMappings(DossierMessage dossier, Flow flow, List<ProcedureTemplateDataMapping> mappings)
        {
            FlowData flowData = GetFlowData(DataMappingType.Name, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierName = flowData.Value;

            flowData = GetFlowData(DataMappingType.Description, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierDescription = flowData.Value;

            //Is urgent
            flowData = GetFlowData(DataMappingType.IsUrgent, Guid.Empty, mappings, flow);
            // Boolean fields are set only when the flow value is non-empty, so an empty value
            // leaves the flag as it was, whereas text fields are set even to an empty string.
            // Example: IsUrgent mapped to "" keeps DossierIsUrgent, but CitizenName mapped to ""
            // clears DossierCitizenName.
            if (flowData != null && string.IsNullOrEmpty(flowData.Value) == false)
                dossier.DossierIsUrgent = GlobalizationHelper.ParseBoolean(flowData.Value);

            //SendsEmail
            flowData = GetFlowData(DataMappingType.SendsEmail, Guid.Empty, mappings, flow);
            if (flowData != null && string.IsNullOrEmpty(flowData.Value) == false)
                dossier.DossierSendsEmail = GlobalizationHelper.ParseBoolean(flowData.Value);

            //SendsSms
            flowData = GetFlowData(DataMappingType.SendsSms, Guid.Empty, mappings, flow);
            if (flowData != null && string.IsNullOrEmpty(flowData.Value) == false)
                dossier.DossierSendsSms = GlobalizationHelper.ParseBoolean(flowData.Value);

            // Citizen fields are copied as text with no format check.
            flowData = GetFlowData(DataMappingType.CitizenName, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierCitizenName = flowData.Value;

            //Email
            flowData = GetFlowData(DataMappingType.CitizenEmail, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierCitizenEmail = flowData.Value;

            //Phone number
            flowData = GetFlowData(DataMappingType.CitizenPhoneNumber, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierCitizenPhoneNumber = flowData.Value;

            flowData = GetFlowData(DataMappingType.CitizenId, Guid.Empty, mappings, flow);
            if (flowData != null)
                dossier.DossierCitizenId = flowData.Value;

            //Dossier interactions
            foreach (ProcedureTemplateDataMapping mapping in mappings)
            {
                // Dossier interaction mappings replace every value of the matching dossier data
                // item with the flow data's values, in order; a data item or flow data that cannot
                // be found is skipped.
                if (mapping.ProcedureDataMappingType == DataMappingType.DossierInteraction)
                {
                    DataMessageBase messageBase = dossier.GetData(mapping.ProcedureDataId);
                    if (messageBase != null)
                    {
                        FlowData flowDataInteraction = flow.FindData(mapping.TemplateDataId);
                        if (flowDataInteraction != null)
                        {
                            messageBase.Values.Clear();
                            foreach (FlowDataInstance instance in flowDataInteraction.Values)
                            {
                                messageBase.AddValue(instance.Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same lookup as in StepCreateActuation: the flow data of the first mapping with the given
        /// type and container id, or null when no mapping matches.
        /// </summary>
        private static FlowData GetFlowData(DataMappingType requestType, Guid containerId, List<ProcedureTemplateDataMapping> mappings, Flow flow)
        {
            ProcedureTemplateDataMapping mapping = mappings.Find(delegate (ProcedureTemplateDataMapping m) { return m.ProcedureDataMappingType == requestType && m.ProcedureContainerDataId == containerId; });
            if (mapping != null)
                return flow.FindData(mapping.TemplateDataId);

            return null;
        }

        protected override void SetExecutionPoints(Fennorix.Steps.Configuration.StepConfigBase configuration)
        {
            // Execution points are 0.1 (integer 1 with scale 1).
            base.CurrentExecutionPoints = new decimal(1, 0, 0, false, 1);
        }
    }

}
