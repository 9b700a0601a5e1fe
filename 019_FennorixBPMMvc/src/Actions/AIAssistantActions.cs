/*
 * Exposes AI-assisted template creation: a prompt goes to one remote function endpoint, which
 * returns a solution template. That template is then posted to a second endpoint, which returns
 * its BPMN text, and the two results are mapped into a TemplateModel. Before any generation, the
 * user's AI assistant status is read from the session connector. After a generation attempt, its
 * outcome is always posted back through that connector. HTTP failures from either endpoint are
 * translated into FunctionalException, TechnicalException or GenerativeAIException so that the
 * caller can pick a confirmation status from the exception type.
 */
using Fennorix.BusinessLayer.Messages.Licenses;
using Fennorix.Common;
using Fennorix.BPM.Mvc.Converters.AI;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.AIAssistant;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Properties;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Configuration;
using Qframework.Common.Exceptions;
using System.Net.Http;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// Keeps one dispatcher, header set and route for each endpoint; all of them are built once in
    /// the constructor and only read afterwards.
    /// </summary>
    public class AIAssistantActions : BPMActions
    {
        private PackageActions packageActions;
        private RESTApiDispatcher bpmnGenerationDispatcher;
        private RESTApiDispatcher templateGenerationDispatcher;
        /// <summary>
        /// Each header dictionary carries only the function key read from its own configuration
        /// section, and it is sent with every call to that endpoint.
        /// </summary>
        private Dictionary<String, String> bpmnGenerationHeaders;
        private Dictionary<String, String> templateGenerationHeaders;
        /// <summary>
        /// Routes are relative to the base address the matching dispatcher was built with.
        /// </summary>
        private readonly String bpmnGenerationRoute = "CleoAI/Azure/Retrieve/BPMN";
        private readonly String templateGenerationRoute = "CleoAI/Azure/Retrieve/Summary";

        /// <summary>
        /// Constructor that initializes the AIAssistantActions instance and sets up the RESTApiDispatchers for the Cleo AI Function App.
        /// </summary>
        public AIAssistantActions() : base()
        {
            // Both endpoints are configured eagerly, so a missing or mistyped configuration
            // section makes construction fail rather than the first request.
            this.ConfigureTemplateGenerationFunctionApp();
            this.ConfigureBPMNGenerationFunctionApp();
        }

        /// <summary>
        /// Created lazily on first access and reused for the lifetime of this instance.
        /// </summary>
        protected PackageActions PackageActions => this.packageActions ?? (this.packageActions = new PackageActions());

        /// <summary>
        /// Method that sends the prompt to the AI Assistant and returns the generated template.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="TechnicalException"></exception>
        /// <exception cref="FunctionalException"></exception>
        public async Task<TemplateModel> CreateTemplate(String prompt, CancellationToken cancellationToken = default)
        {
            // A blank prompt is rejected before any remote call, so no confirmation message is
            // posted for it.
            if (String.IsNullOrWhiteSpace(prompt))
            {
                throw new FunctionalException(Resources.AITemplateGeneratorEmptyPromptError);
            }

            // Runs outside the try block: a deactivated or out-of-credits user gets a
            // FunctionalException and no confirmation is posted.
            await this.ValidateAIAssistantStatus();

            var message = new AITemplateGenerationConfirmationMessage(prompt);
            TemplateModel generatedTemplate;

            // Catch order matters: the typed handlers keep the original exception and only set the
            // status, while anything else falls to the general handler and is wrapped.
            try
            {
                var templateGenerated = await this.GenerateTemplate(prompt, cancellationToken);
                message.Status = AITemplateGenerationStatus.Success;
                message.TemplateId = templateGenerated.Id;
                generatedTemplate = templateGenerated;
            }
            catch (GenerativeAIException generativeAIException)
            {
                // The status comes from the exception itself, so a 403 from the template endpoint
                // is recorded with the InsufficientCredits status it was built with, rather than a
                // generic failure.
                message.Status = generativeAIException.GetGenerationStatus();
                throw;
            }
            catch (FunctionalException)
            {
                message.Status = AITemplateGenerationStatus.Failure;
                throw;
            }
            catch (TechnicalException)
            {
                message.Status = AITemplateGenerationStatus.Error;
                throw;
            }
            catch (Exception originalException)
            {
                // Any untyped exception, including a cancellation, lands here; the token tells a
                // cancelled request apart from an unexpected error, but both are rethrown as
                // TechnicalException.
                if (cancellationToken.IsCancellationRequested)
                {
                    message.Status = AITemplateGenerationStatus.Cancelled;
                }
                else
                {
                    message.Status = AITemplateGenerationStatus.Error;
                }

                throw new TechnicalException(Resources.CantConnectToAIAssistant, originalException);
            }
            finally
            {
                // Runs on success and on every failure path, so each attempt that passed
                // validation reports exactly one confirmation carrying the status set above.
                await this.SessionManager.Connector.PostAsync("AiAssistant/GenerationConfirmation", message);
            }

            return generatedTemplate;
        }

        /// <summary>
        /// Method that sends the prompt to the AI Function App, generates the BPMN of the resulting solution and maps both into a template.
        /// </summary>
        /// <param name="prompt"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="TechnicalException"></exception>
        private async Task<TemplateModel> GenerateTemplate(String prompt, CancellationToken cancellationToken)
        {
            // The calls run in sequence because the BPMN request needs the template produced by
            // the first call as its input.
            var templateGenerated = await this.GenerateSolutionTemplate(prompt, cancellationToken);
            return new AIAssistantTemplateMapper(templateGenerated, await this.GenerateBPMN(templateGenerated, cancellationToken)).MapTo(new TemplateModel());
        }

        /// <summary>
        /// Method that calls retrieves the current AI user status and throws the appropiate exception if the user can't create a template with the AI.
        /// </summary>
        /// <exception cref="FunctionalException"></exception>
        private async Task ValidateAIAssistantStatus()
        {
            var aiAssistantStatusString = await this.SessionManager.Connector.GetAsync<AIAssistantStatus>("AIAssistant/Status");

            // Only the two listed statuses block generation; every other value falls through and
            // is treated as allowed.
            switch (aiAssistantStatusString)
            {
                case AIAssistantStatus.Deactivated:
                    throw new FunctionalException(Resources.OperationNotAllowed);
                case AIAssistantStatus.NotEnoughCredits:
                    throw new FunctionalException(Resources.InsufficientAICreditsForTemplateGeneration);
            }
        }

        /// <summary>
        /// Method that sends a solution template to the AI Function App and returns the generated BPMN.
        /// </summary>
        /// <param name="template"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="TechnicalException"></exception>
        private async Task<String> GenerateBPMN(AIAssistantTemplate template, CancellationToken cancellationToken)
        {
            try
            {
                // The template object from the first endpoint is posted as the body, and the BPMN
                // comes back as a string.
                return await this.bpmnGenerationDispatcher.PostAsync<String>(this.bpmnGenerationRoute, template, this.bpmnGenerationHeaders, cancellationToken);
            }
            catch (HttpRequestException httpRequestException)
            {
                // A transport failure and an HTTP error status both become TechnicalException, so
                // CreateTemplate records Error for any BPMN failure.
                throw new TechnicalException(Resources.CantConnectToAIAssistant, httpRequestException);
            }
            catch (System.Web.HttpException httpException)
            {
                throw new TechnicalException(Resources.AIAssistantBPMNGeneratorFailed, httpException);
            }
        }

        private async Task<AIAssistantTemplate> GenerateSolutionTemplate(String prompt, CancellationToken cancellationToken)
        {
            try
            {
                return await this.templateGenerationDispatcher.PostAsync<AIAssistantTemplate>(this.templateGenerationRoute, prompt, this.templateGenerationHeaders, cancellationToken);
            }
            catch (HttpRequestException httpRequestException)
            {
                throw new TechnicalException(Resources.CantConnectToAIAssistant, httpRequestException);
            }
            catch (System.Web.HttpException httpException)
            {
                var statusCode = httpException.GetHttpCode();

                // Client errors mean the service refused this prompt, so they become
                // GenerativeAIException; for example 403 maps to InsufficientCredits and 400 or
                // 404 map to Failure. A 500 or any other status outside 400–499 falls through as a
                // connection TechnicalException.
                if (statusCode >= 400 && statusCode < 500)
                {
                    var aiAssistantTemplateGenerationStatus = statusCode == 403 ? AITemplateGenerationStatus.InsufficientCredits : AITemplateGenerationStatus.Failure;

                    throw new GenerativeAIException(aiAssistantTemplateGenerationStatus, Resources.AIAssistantCouldntGenerateProcess, httpException);
                }

                throw new TechnicalException(Resources.CantConnectToAIAssistant, httpException);
            }
        }

        #region FunctionApp
        /// <summary>
        /// Configures the AIAssistantActions instance with the necessary settings for the Cleo AI Function App.
        /// </summary>
        private void ConfigureTemplateGenerationFunctionApp()
        {
            // The `as` cast gives null if the section is absent or of another type, and reading
            // Code then fails during construction.
            var functionAppConfiguration =
                WebConfigurationManager.GetSection("AIAssistantAzureFunctionSolutionGroup") as AzureFunctionConfiguration;

            this.templateGenerationHeaders = new Dictionary<String, String> { { "x-functions-key", functionAppConfiguration.Code } };
            this.templateGenerationDispatcher = new RESTApiDispatcher(functionAppConfiguration.ServerName, functionAppConfiguration.FunctionalGroup, functionAppConfiguration.Protocol, functionAppConfiguration.Port);
        }

        /// <summary>
        /// Configures the AIAssistantActions instance with the necessary settings for the Cleo AI Function App.
        /// </summary>
        private void ConfigureBPMNGenerationFunctionApp()
        {
            // Mirrors the template endpoint setup but reads its own section, so the two endpoints
            // may use different hosts, ports, protocols and keys.
            var functionAppConfiguration =
                WebConfigurationManager.GetSection("AIAssistantAzureFunctionMJXscloudGroup") as AzureFunctionConfiguration;

            this.bpmnGenerationHeaders = new Dictionary<String, String> { { "x-functions-key", functionAppConfiguration.Code } };
            this.bpmnGenerationDispatcher = new RESTApiDispatcher(functionAppConfiguration.ServerName, functionAppConfiguration.FunctionalGroup, functionAppConfiguration.Protocol, functionAppConfiguration.Port);
        }
        #endregion FunctionApp
    }
}
