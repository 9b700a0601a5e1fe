/*
 * Two flow steps that drive dossiers on the external Welsato service, through an action dispatcher
 * built from the "Welsato" external service configuration node. StepDossier sends a dossier path
 * built from its configuration and the flow's data, then parks the thread in a waiting state.
 * Later it asks the service whether that path is finished and moves on through "OK" once it is; it
 * can also ask the service to roll the path back. StepDossierOperation maps its configured
 * DossierOperation to one service command and sends it for the flow. Both record failures on the
 * thread and return the "Error" connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Welsato.Steps.Configuration;
using Welsato.BusinessLayer.Messages;
using Welsato.BusinessLayer.Messages.Dossiers;
using Fennorix.Steps.Configuration;
using Welsato.BusinessLayer.Messages.Upload;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.Exceptions;
using Qframework.Common;
using Qframework.Client;
using Fennorix.Common;
using Welsato.BusinessLayer.Messages.Procedures;
using Welsato.Common;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.RunTime;
using Qframework.Common.Configuration;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Welsato.Steps.RunTime
{
    [Fennorix.Steps.RunTime.Interfaces.ManageData]
    public class StepDossier : StepBase
    {
        /// <summary>
        /// Created once per step instance; each method resolves a dispatcher from it using the
        /// service node read at the time of the call.
        /// </summary>
        ActionDispatcherFactory _actionDispatcherFactory;

        public StepDossier() : base(new Welsato.Steps.Configuration.DossierStepConfiguration())
        {          
            _actionDispatcherFactory = new ActionDispatcherFactory();
           
        }

        /// <summary>
        /// Sends the full dossier path to the service, then leaves the thread waiting instead of
        /// following a connection; completion is checked later by EvaluateWait.
        /// </summary>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            try
            {
                XmlNode serviceNode = SystemConfiguration.Instance.GetExternalServiceConfigurationNode("Welsato");
                // The request is built with confirmAlreadyDone true, so it carries the linked
                // chain of path nodes; the call returns no result (typeof(void)).
                this._actionDispatcherFactory.GetDispatcher(serviceNode).ExecuteSync("SendDossierPath", GetRequest(thread, (DossierStepConfiguration)Configuration, true), typeof(void));

                //Mark the thread
                thread.ThreadStatus = ThreadStatus.Waiting;
                // Waiting with a TimeSpan.MaxValue delay keeps the thread parked, and returning
                // null means no outgoing connection is taken in this call.
                thread.Delay = TimeSpan.MaxValue;
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, including one raised while building the request, is recorded on the
                // thread and routed through the "Error" connection instead of being rethrown.
                thread.ErrorMessage.AppendLine(ex.Message);

                // TechnicalException instances are only recorded; every other exception type is
                // also sent to the tracer.
                if (ex is TechnicalException == false)
                    Tracer.Instance.Trace(ex);

                return new FlowStepConnection("Error");
            }
        }

        /// <summary>
        /// Builds the request that identifies this flow and its current step. Path nodes are added
        /// only when confirmAlreadyDone is true, as in Execute; EvaluateWait sends just these
        /// header fields.
        /// </summary>
        private DossierPathRequest GetRequest(FlowThread thread, DossierStepConfiguration conf, bool confirmAlreadyDone)
        {
            DossierPathRequest request = new DossierPathRequest();

            request.IsDossierClosure = conf.ClosesDossier;
            request.IsFixed = conf.IsFixed;
            request.Name = thread.CurrentStep.Name;
            request.Description = thread.CurrentStep.Description;
            request.FlowId = thread.FlowId;
            request.FlowStepId = thread.CurrentStep.Id;
            // When the ending message is disabled, an empty string is sent rather than the
            // configured text.
            request.EndingMessage = conf.EnableEndingMessage ? conf.EndingMessage : string.Empty;

            if (confirmAlreadyDone)
            {
                //Iterate the dossier configuration forming the path
                DossierPathNodeRequest currNodeReq = null;
                // Each path entry can expand into several nodes, and all nodes from all entries
                // form one singly linked chain in configuration order. Example: entry one has a
                // DataId whose flow values are Guid g1, the text "x" and Guid g2, and entry two
                // has NodeId n. "x" fails the Guid check, so the chain is g1 -> g2 -> n, with g1
                // as StartElement.
                foreach (DossierPathConfiguration path in conf.Path)
                {
                    DossierPathConfiguration nodeConf = path;
                    List<Guid> ids = new List<Guid>();
                    // A non-empty DataId means the node ids come from the flow's data values at
                    // run time; otherwise the configured NodeId is used as a single node.
                    if (nodeConf.DataId != Guid.Empty)
                    {
                        var datas = thread.Flow.Data.Find(delegate (FlowData d) { return d.DataId == nodeConf.DataId; });
                        foreach (FlowDataInstance di in datas.Values)
                        {
                            // Values that are not valid Guid text are skipped, so a data item with
                            // no valid values adds no node for this entry.
                            if (TextParser.IsValidValue(di.Value, TextParser.ValueType.Guid))
                                ids.Add(new Guid(di.Value));
                        }
                    }
                    else
                    {
                        ids.Add(nodeConf.NodeId);
                    }

                    foreach (Guid id in ids)
                    {
                        // Every node expanded from one entry copies that entry's settings; only
                        // NodeId differs between them.
                        DossierPathNodeRequest nodeReq = new DossierPathNodeRequest();
                        nodeReq.CitizenMessage = nodeConf.CitizenMessage;
                        nodeReq.NodeId = id;
                        nodeReq.EnableEntrust = nodeConf.EnableEntrust;
                        nodeReq.MinSignatures = nodeConf.MinSignatures;
                        nodeReq.MinActuations = nodeConf.MinActuations;
                        nodeReq.MaxActuations = nodeConf.MaxActuations;
                        nodeReq.IsNotificationEnabled = nodeConf.IsNotificationEnabled;
                        nodeReq.RestrictActuations = nodeConf.RestrictActuations;
                        nodeReq.AllowedActuations = nodeConf.AllowedActuations;
                        nodeReq.RequiredActuations = nodeConf.RequiredActuations;
                        foreach (AlertConfiguration alert in nodeConf.Alerts)
                        {
                            // Each alert gets a new Guid on every call, and the extra addressees
                            // are passed as security members that carry only their Id.
                            DossierAlertMessage msg = new DossierAlertMessage(Guid.NewGuid(), alert.Name, alert.Timeout, alert.UseRunningDays, alert.Subject,
                                                                              alert.NotifyAlertAddressees, alert.NotifyOwners, alert.NotifyActuators, alert.OtherAddressees.ConvertAll(delegate (Guid g)
                                                                              {
                                                                                  return new SimpleSecurityMemberMessage() { Id = g };
                                                                              }));
                            nodeReq.Alerts.Add(msg);
                        }

                        nodeReq.HelpText = nodeConf.HelpText;
                        nodeReq.DisplayHelpAutomatically = nodeConf.DisplayHelpAutomatically;
                        
                        // currNodeReq is the tail of the chain. The first node becomes the
                        // request's StartElement, and every later node is hung on the previous
                        // node's NextNode.
                        if (currNodeReq != null)
                        {
                            currNodeReq.NextNode = nodeReq;
                        }
                        else
                        {
                            request.StartElement = nodeReq;
                        }
                        currNodeReq = nodeReq;
                    }
                }
            }

            return request;
        }

        /// <summary>
        /// Asks the service whether the path sent by Execute has been completed; unlike Execute,
        /// exceptions from the dispatcher are not caught here.
        /// </summary>
        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            XmlNode serviceNode = SystemConfiguration.Instance.GetExternalServiceConfigurationNode("Welsato");
            IActionDispatcher dispatcher = _actionDispatcherFactory.GetDispatcher(serviceNode);
            //Check if the dossier path was completed
            DossierPathRequest request = GetRequest(thread, (DossierStepConfiguration)this.Configuration, false);
            bool isDone = dispatcher.ExecuteSync<bool>("HasCompletedDossierPath", request);
            if (isDone)
            {
                // On completion the thread becomes Pending with no delay and leaves through "OK";
                // otherwise it is parked again exactly as Execute does.
                thread.ThreadStatus = ThreadStatus.Pending;
                thread.Delay = TimeSpan.Zero;
                return new FlowStepConnection("OK");
            }
            else
            {
                //Mark the thread
                thread.ThreadStatus = ThreadStatus.Waiting;
                thread.Delay = TimeSpan.MaxValue;
                return null;
            }
        }

        /// <summary>
        /// Performs eventual rollback operations required for this step, during a rollback transition.
        /// </summary>
        /// <param name="thread">The flow thread associated with this step.</param>
        /// <param name="sessionInfo">Session information.</param>
        public override void Rollback(FlowThread thread, Fennorix.BusinessLayer.Security.SessionInfo sessionInfo)
        {
            // The rollback request identifies the path by flow id and current step id, and carries
            // the user id, IP address and MAC address from the session.
            XmlNode serviceNode = SystemConfiguration.Instance.GetExternalServiceConfigurationNode("Welsato");
            IActionDispatcher dispatcher = _actionDispatcherFactory.GetDispatcher(serviceNode);

            //Rollback the dossier path
            dispatcher.ExecuteSync<VoidResponse>("RollbackDossierPath",
                          new RollbackRequest(thread.FlowId, thread.CurrentStep.Id, sessionInfo.UserId, sessionInfo.IPAddress, sessionInfo.MacAddress));
        }

        protected override void SetExecutionPoints(Fennorix.Steps.Configuration.StepConfigBase configuration)
        {
            // new decimal(1, 0, 0, false, 1) is the integer 1 with scale 1, that is 0.1.
            base.CurrentExecutionPoints = new decimal(1, 0, 0, false, 1);
        }
    }



    /// <summary>
    /// Performs one dossier-level command on the service for the current flow and continues through
    /// "OK" unless something throws.
    /// </summary>
    public class StepDossierOperation : StepBase
    {
        private ActionDispatcherFactory _actionDispatcherFactory;

        public StepDossierOperation()
            : base(new StepDossierOperationConfig())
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

                DossierOperation op = ((StepDossierOperationConfig)Configuration).Operation;
                string command;
                // Each supported operation maps to one service command name; ReOpen sends
                // "EndClosure", while Open sends "ReopenDossier". Any other value throws a
                // TechnicalException with a localized message, which the catch block turns into
                // "Error" without tracing it.
                switch (op)
                {
                    case DossierOperation.Open:
                        command = "ReopenDossier";
                        break;
                    case DossierOperation.Close:
                        command = "CloseDossier";
                        break;
                    case DossierOperation.Cancel:
                        command = "CancelDossier";
                        break;
                    case DossierOperation.Delete:
                        command = "DeleteDossier";
                        break;
                    case DossierOperation.ReOpen:
                        command = "EndClosure";
                        break;
                    default:
                        throw new TechnicalException(StringResources.ResourceManager.GetString("UnsupportedDossierOperation", System.Threading.Thread.CurrentThread.CurrentCulture));
                }

                // The command receives only the flow id, and its result is ignored.
                disp.ExecuteSync(command, new FlowRequest(thread.FlowId), typeof(void));

                return new FlowStepConnection("OK");
            }
            catch (Exception ex)
            {
                thread.ErrorMessage.AppendLine(ex.Message);

                if (ex is TechnicalException == false)
                    Tracer.Instance.Trace(ex);

                return new FlowStepConnection("Error");
            }
        }

        protected override void SetExecutionPoints(Fennorix.Steps.Configuration.StepConfigBase configuration)
        {
            // Same 0.1 execution points as StepDossier.
            base.CurrentExecutionPoints = new decimal(1, 0, 0, false, 1);
        }
    }
}
