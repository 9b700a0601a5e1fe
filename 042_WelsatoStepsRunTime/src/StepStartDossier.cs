using System;
using System.Collections.Generic;
using System.Xml;
using Welsato.Steps.Configuration;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.Common;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.DataLayer;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Client;
using Qframework.Common;
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;
using Qframework.Common.Utilities;


namespace Welsato.Steps.RunTime
{
	[ManageData]
	public class StepStartDossier : Fennorix.Steps.RunTime.StepBase
	{
		private ActionDispatcherFactory _dispatcherFactory;


		public StepStartDossier()
			: base(new StepStartDossierConfig())
		{
			_dispatcherFactory = new ActionDispatcherFactory();
		}

		public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
		{
			try
			{
				this.BeginExecute(thread);

				// recupération du nœud de configuration du service externe
				XmlNode externalServiceConfiguration = SystemConfiguration.Instance
						.GetExternalServiceConfigurationNode(Constants.ExternalServiceConfigurationPath);

				IActionDispatcher dispatcher = _dispatcherFactory.GetDispatcher(externalServiceConfiguration);
				StepStartDossierConfig configuration = this.Configuration as StepStartDossierConfig;

				// création du message de début de dossier
				NewDossierRequest request = new NewDossierRequest(configuration.ProcedureId, configuration.ProcedureSubClassId, configuration.ProcedureVersionId);
				DossierMessage dossier = dispatcher.ExecuteSync<DossierMessage>(Constants.DossierActionNew, request);

				// si la copie des données est demandée, récupération du dossier parent
				DossierMessage dossierParent = null;
				if (configuration.CopyDossierData)
				{
					dossierParent = dispatcher.ExecuteSync<DossierMessage>(
						Constants.DossierActionNewFromFlowId, new FlowRequest(thread.FlowId));
					if (dossierParent != null)
					{
						this.MergeDossierData(dossierParent, dossier);
					}
					else
					{
						throw new FunctionalException(StringResources.ParentDossierCannotBeRetrieved);
					}
				}

				// assignation du dossier parent 
				if (configuration.AssignParentDossier)
				{
					// When data was copied, the parent fetched above supplies the id, so the
					// service is not called a second time; otherwise the id is looked up by flow
					// id.
					Guid parentDossierId = (dossierParent == null)
						? dispatcher.ExecuteSync<Guid>(Constants.DossierActionGetIdByFlowId, new FlowRequest(thread.FlowId))
						: dossierParent.DossierId;

					// An empty Guid means no case is tied to this flow, and that is reported the
					// same way as a missing parent.
					if (parentDossierId != Guid.Empty)
					{
						dossier.DossierParents.Add(parentDossierId);
					}
					else
					{
						throw new FunctionalException(StringResources.ParentDossierCannotBeRetrieved);
					}
				}

				// utilisation des data mapping définies sur l'étape de création de dossier
				StepEditDossier.ApplyDossierMappings(dossier, thread.Flow, configuration.DataMappings);

				// initialisation de l'utilisateur démarrant le dossier
				if (thread.Flow.StarterUser == null)
				{
					// The starter user is loaded on demand; the next line still dereferences it,
					// so a flow with no starter after the fill fails into the error path.
					DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId).Fill(thread.Flow, this.WriteContext);
				}
				dossier.DossierStarterUser = thread.Flow.StarterUser.Id;

				// continue le traitement du flux à l'étape suivante
				DossierResponse response = dispatcher.ExecuteSync<DossierResponse>(Constants.DossierActionSave, dossier);
				// Save comes after the mappings and the starter user, so that both are included in
				// what is persisted.
				this.AssignDossierData(thread.Flow, response.DossierId);

				return new FlowStepConnection(Constants.ConnectedToDefaultStepConnectionName);
			}
			catch (Exception ex)
			{
				thread.ErrorMessage.AppendLine(ex.Message);
				// Exceptions other than TechnicalException are passed to the tracer;
				// TechnicalException only reaches the thread's error text here.
				if (!(ex is TechnicalException))
				{
					Tracer.Instance.Trace(ex);
				}
				// Any exception, including a failed save, ends up here: the message is added to
				// the thread's error text and the flow follows the error connection instead of
				// throwing.
				return new FlowStepConnection(Constants.ConnectedToErrorStepConnectionName);
			}
		}

		/// <summary>
		/// <para>Fusion des données du dossier.</para>
		/// <para>En cas d'opération de fusion, notamment de dossiers parents, il faut s'assurer de ne pas perdre les valeurs
		///     qui ont été saisies par l'utilisateur pendant le déroulement du flux.</para>
		/// <para>C'est la méthode à utiliser pour effectuer la fusion avec précaution</para>
		/// </summary>
		/// <param name="resourceDossier"></param>
		/// <param name="targetDossier"></param>
		private void MergeDossierData(DossierMessage resourceDossier, DossierMessage targetDossier)
		{
			targetDossier.DossierName = resourceDossier.DossierName;
			targetDossier.DossierDescription = resourceDossier.DossierDescription;
			targetDossier.DossierIsUrgent = resourceDossier.DossierIsUrgent;
			targetDossier.DossierSendsEmail = resourceDossier.DossierSendsEmail;
			targetDossier.DossierSendsSms = resourceDossier.DossierSendsSms;
			targetDossier.DossierCitizenName = resourceDossier.DossierCitizenName;
			targetDossier.DossierCitizenEmail = resourceDossier.DossierCitizenEmail;
			targetDossier.DossierCitizenPhoneNumber = resourceDossier.DossierCitizenPhoneNumber;
			targetDossier.DossierCitizenId = resourceDossier.DossierCitizenId;

			// Only values are copied, and only for data ids that exist in both cases; data found
			// only in the parent is not added to the new case.
			foreach (DataMessageBase dataMessage in targetDossier.Data)
			{
				DataMessageBase resourceDataMessage = resourceDossier.GetSimpleData(dataMessage.DataId);
				if (resourceDataMessage != null)
				{
					dataMessage.Values.Clear();
					dataMessage.Values.AddRange(resourceDataMessage.Values);
				}
			}

			foreach (DataLineMessage lineMessage in targetDossier.Lines)
			{
				foreach (DataMessageBase dataMessage in lineMessage.Data)
				{
					// Line data is matched on both line block and data id, so a line block missing
					// from the parent leaves that line's values unchanged.
					DataMessageBase resourceDataMessage = resourceDossier.GetLineData(lineMessage.LineBlock, dataMessage.DataId);
					if (resourceDataMessage != null)
					{
						dataMessage.Values.Clear();
						dataMessage.Values.AddRange(resourceDataMessage.Values);
					}
				}
			}
		}

		/// <summary>
		/// Ajoute le dossier au flux courant via la FlowData spécifiée dans la configuration
		/// </summary>
		/// <param name="flow"></param>
		/// <param name="dossierId"></param>
		private void AssignDossierData(Flow flow, Guid dossierId)
		{
			Guid dataMapping = (this.Configuration as StepStartDossierConfig).DossierIdDataMapping;
			FlowData dataResult = flow.FindData(dataMapping);
			// The id is written as text, and only into a flow data of type Guid or string; any
			// other type, or a mapping that is not found, is skipped without error.
			if (dataResult != null && (dataResult.DataType == typeof(Guid) || dataResult.DataType == typeof(string)))
			{
				dataResult.Value = dossierId.ToString();
				// Marking the flow data ToCreate is what flags the new value to be persisted.
				dataResult.Status = ItemStatus.ToCreate;
			}
		}

		protected override void SetExecutionPoints(Fennorix.Steps.Configuration.StepConfigBase configuration)
		{
			// Fixed cost of 0.1 for this step, whatever the configuration.
			this.CurrentExecutionPoints = 0.1m;
		}
	}
}
