/*
 * Flow step that creates an actuation on the Welsato service from a configured template. Execute
 * sends the flow id and template ids to get an actuation plan back. It then fills the plan's name,
 * description and interaction data from flow data through the configured mappings, attaches the
 * items listed in the configuration, and submits the result as a new actuation. The plan must be
 * fetched first, because the interaction mappings only overwrite data items the returned plan
 * already contains. Any exception is recorded on the thread and routed to the "Error" connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welsato.Steps.Configuration;
using Welsato.BusinessLayer.Messages.Dossiers;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;
using Qframework.Common;
using Qframework.Client;
using Fennorix.Common;
using Welsato.Common;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.RunTime;
using Welsato.BusinessLayer.Messages.Procedures;
using Qframework.BusinessLayer.Messages.Security;
using Fennorix.Steps.Configuration;

namespace Welsato.Steps.RunTime
{
    [Fennorix.Steps.RunTime.Interfaces.ManageData]
    [Fennorix.Steps.RunTime.Interfaces.ManageAttachments]
    public class StepCreateActuation : StepBase
    {
        private readonly ActionDispatcherFactory _actionDispatcherFactory;

        public StepCreateActuation()
            : base(new Welsato.Steps.Configuration.StepCreateActuationConfig())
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
                ActuationMessage actuation = new ActuationMessage();
                actuation.FennorixFlowId = thread.FlowId;
                actuation.ActuationTemplateId = ((StepCreateActuationConfig)Configuration).ActuationTemplateId;
                actuation.ActuationTemplateVersionId = ((StepCreateActuationConfig)Configuration).ActuationTemplateVersionId;
                // The service returns the plan for the template version; from here on the returned
                // object, not the locally built one, is filled and sent.
                ActuationMessage act = disp.ExecuteSync<ActuationMessage>("GetActuationPlan", actuation);
                SetActuationData(act, thread.Flow);
                SetAttachmentData(act, thread.Flow, tenantId);
                // The filled plan is wrapped and sent as a new actuation; the response is not
                // inspected, so reaching this point yields "OK".
                NewActuationMessage newActuation = new NewActuationMessage(act);
                disp.ExecuteSync<ActuationResponse>("NewActuation", newActuation);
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

        private void SetActuationData(ActuationMessage act, Flow flow)
        {
            StepCreateActuationConfig config = (StepCreateActuationConfig)Configuration;

            // Without a template id no mapping is applied, and the plan keeps what the service
            // returned.
            if (config.ActuationTemplateId != Guid.Empty)
            {
                // Name and description use only mappings whose container id is Guid.Empty; a
                // missing mapping or missing flow data leaves the plan value unchanged.
                FlowData flowData = GetFlowData(DataMappingType.ActuationName, Guid.Empty, config.DataMappings, flow);
                if (flowData != null)
                    act.ActuationName = flowData.Value;

                flowData = GetFlowData(DataMappingType.ActuationDescription, Guid.Empty, config.DataMappings, flow);
                if (flowData != null)
                    act.ActuationDescription = flowData.Value;

                //inquéritos
                foreach (ProcedureTemplateDataMapping mapping in config.DataMappings)
                {
                    // For each interaction mapping, the plan's data item is emptied and refilled
                    // with every value of the mapped flow data, in order. If either the plan item
                    // or the flow data is absent, the item is left as it is. Example: flow values
                    // "a" and "b" replace a plan value "x" with "a" and "b".
                    if (mapping.ProcedureDataMappingType == DataMappingType.Interaction)
                    {
                        DataMessageBase messageBase = act.GetData(mapping.ProcedureDataId);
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
        }

        /// <summary>
        /// Returns the flow data of the first mapping with the requested type and container id, or
        /// null when no mapping matches; the lookup by TemplateDataId is left to Flow.FindData.
        /// </summary>
        private FlowData GetFlowData(DataMappingType requestType, Guid containerId, List<ProcedureTemplateDataMapping> mappings, Flow flow)
        {
            ProcedureTemplateDataMapping mapping = mappings.Find(delegate (ProcedureTemplateDataMapping m) { return m.ProcedureDataMappingType == requestType && m.ProcedureContainerDataId == containerId; });
            if (mapping != null)
                return flow.FindData(mapping.TemplateDataId);

            return null;
        }

        /// <summary>
        /// The Attachments text first has its tags replaced with flow values and is then split into
        /// items; each trimmed item adds one attachment with version 1 and Active status.
        /// </summary>
        private void SetAttachmentData(ActuationMessage act, Flow flow, Guid tenantId)
        {
            StepCreateActuationConfig config = (StepCreateActuationConfig)Configuration;
            if (string.IsNullOrWhiteSpace(config.Attachments) == false)
            {
                //Obter o texto com os atributos  substituídos
                foreach (string item in StepCreateActuationConfig.ParseItemsFromText(Fennorix.DataLayer.TagMatchEvaluator.ReplaceTags(config.Attachments, flow, tenantId, WriteContext)))
                {
                    string parsedData = item.Trim();
                    byte[] content = null;
                    string name = null;

                    // Text containing ":\" is taken as a local file path: the bytes are read from
                    // disk and only the file name is kept, so C:\docs\a.pdf gives the name a.pdf.
                    if (parsedData.Contains(@":\"))
                    {
                        //Anexo enviado do ficheiro local
                        content = System.IO.File.ReadAllBytes(parsedData);
                        name = System.IO.Path.GetFileName(parsedData);
                    }
                    else if (string.IsNullOrWhiteSpace(parsedData) == false)
                    {
                        //Anexo do Fennorix data
                        FlowAttachment attachment = flow.FindAttachment(parsedData);
                        // Other non-blank text is looked up as the name of a flow attachment; if
                        // none has that name, a FunctionalException with the formatted not-found
                        // message ends the step.
                        if (attachment != null)
                        {
                            //Caso seja um extracto de data do tipo attachment
                            if (attachment.Content == null)
                                Fennorix.DataLayer.DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).FillAll(attachment, ReadContext);
                            // At this point any Content that had not been loaded has been filled
                            // through the tenant's attachment data adapter, and the item's text
                            // becomes the attachment name.
                            content = attachment.Content;
                            name = parsedData;
                        }
                        else
                        {
                            throw new FunctionalException(string.Format(StringResources.FileAttachedNotFound, parsedData));
                        }
                    }
                    AttachmentMessageBase attach = new AttachmentMessageBase();
                    attach.Content = content;
                    attach.Name = name;
                    attach.AttachVersion = 1;
                    attach.Status = ItemStatus.Active;
                    act.Attachments.Add(attach);
                }
            }
        }

        protected override void SetExecutionPoints(Fennorix.Steps.Configuration.StepConfigBase configuration)
        {
            // Execution points are 0.1 (integer 1 with scale 1).
            base.CurrentExecutionPoints = new decimal(1, 0, 0, false, 1);
        }
    }
}
