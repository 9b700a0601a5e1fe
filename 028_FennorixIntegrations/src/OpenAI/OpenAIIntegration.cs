/*
 * Exposes OpenAI moderation and chat completion as DTO-based calls, with blocking wrappers over
 * the async versions. Each async method builds a request, sends it through IOpenAIClient, and
 * flattens the reply into an output DTO. WrapException translates an IntegrationException from the
 * client into FunctionalException for authorization, quota and bad-request errors, and into
 * TechnicalException otherwise. Other exceptions pass through untranslated.
 */
using Fennorix.Common.Integrations;
using Fennorix.Integrations.Common;
using Fennorix.Integrations.Properties;
using Qframework.Common;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fennorix.Integrations.OpenAI
{    
    public class OpenAIIntegration
    {
        private readonly IOpenAIClient _openAIClient;

        public OpenAIIntegration(string apiKey)
        {
            _openAIClient = new OpenAIClient(apiKey);
        }

        public OpenAIIntegration(IOpenAIClient client)
        {
            _openAIClient = client;
        }

        /// <summary>
        /// Blocks on ModerateAsync, so failures surface inside an AggregateException.
        /// </summary>
        public ModerationOutputDTO Moderate(string text) => Task.Run(async () => await ModerateAsync(text)).Result;

        public async Task<ModerationOutputDTO> ModerateAsync(string text)
        {
            try
            {
                ModerationRequest request = new ModerationRequest(text);

                ModerationResponse response = await _openAIClient.Moderate(request);

                // Only the first result is used. An empty Results list throws
                // InvalidOperationException, which is not wrapped.
                ModerationResult result = response.Results.First();

                // FlaggedCategories lists the category names marked true, highest score first.
                // With scores a 0.9, b 0.2 and c 0.5, and categories a and b true but c false, the
                // list is [a, b]. A score key missing from Categories throws KeyNotFoundException.
                return new ModerationOutputDTO
                {
                    Flagged = result.Flagged,                    

                    FlaggedCategories = result.CategoryScores
                        .OrderByDescending(kp => kp.Value)
                        .Where(kp => result.Categories[kp.Key])
                        .Select(kp => kp.Key)
                        .ToList(),

                    CategoryScoresJson = Newtonsoft.Json.JsonConvert.SerializeObject(result.CategoryScores)
                };
            }
            catch (IntegrationException exception)
            {
                throw WrapException(exception);
            }
        }

        public ChatOutputDTO ChatCompletion(ChatInputDTO input) => Task.Run(async () => await ChatCompletionAsync(input)).Result;

        public async Task<ChatOutputDTO> ChatCompletionAsync(ChatInputDTO input)
        {
            // An unparsable Model falls back to GPT35Turbo and an unparsable ResponseFormat falls
            // back to Text. The format is cast between enums, so both enums must keep matching
            // underlying values. Building the request happens outside the try, so a history JSON
            // error is not wrapped.
            ChatRequest request = new ChatRequest
            {
                Temperature = input.Temperature,
                TopP = input.TopP,
                FrequencyPenalty = input.FrequencyPenalty,
                PresencePenalty = input.PresencePenalty,
                MaxTokens = input.MaxTokens,
                NumberOfChoices = input.NumberOfChoices,
                Model = EnumHelper.TryParse<ChatGPTModel>(input.Model).OrDefault(ChatGPTModel.GPT35Turbo),
                ResponseFormat = (ChatRequest.Format)EnumHelper.TryParse<ChatGPTResponseFormat>(input.ResponseFormat).OrDefault(ChatGPTResponseFormat.Text)
            };

            // Prior messages from the history come first, then the system prompt, then the new
            // user message. A system prompt given on every call is therefore appended again on
            // each turn.
            if(string.IsNullOrWhiteSpace(input.ChatHistoryJson) == false)
            {
                request.Messages = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<Message>>(input.ChatHistoryJson);
            }

            if (string.IsNullOrWhiteSpace(input.SystemPrompt) == false)
            {
                request.Messages.Add(new Message(ChatGPTRole.System, input.SystemPrompt));
            }

            request.Messages.Add(new Message(ChatGPTRole.User, input.UserMessage));

            try
            {
                ChatResponse response = await _openAIClient.ChatCompletion(request);
                
                // There is one response per choice, but FinishReason comes from the first choice
                // only. ChatHistoryJson holds the sent messages plus each choice's message, ready
                // to pass back as ChatHistoryJson on the next call.
                ChatOutputDTO output = new ChatOutputDTO
                {
                    Responses = response.Choices.Select(c => c.Message.Content).ToList(),
                    FinishReason = response.Choices.First().FinishReason,
                    TotalUsage = response.Usage.TotalTokens,
                    ResponseJson = Newtonsoft.Json.JsonConvert.SerializeObject(response),
                    ChatHistoryJson = Newtonsoft.Json.JsonConvert.SerializeObject(request.Messages.Concat(response.Choices.Select(c => c.Message)).ToList())
                };

                return output;
            }
            catch (IntegrationException exception)
            {
                throw WrapException(exception);
            }
        }

        /// <summary>
        /// Maps the client's IntegrationException subtypes to user-facing errors, keeping the
        /// original as the inner exception.
        /// </summary>
        private Exception WrapException(IntegrationException exception)
        {
            if (exception is UnauthorizedException)
            {
                return new Qframework.Common.Exceptions.FunctionalException(Fennorix.Integrations.Properties.Resources.InvalidConnectionData, exception);
            }
            else if (exception is TooManyRequestsException)
            {
                return new Qframework.Common.Exceptions.FunctionalException(Fennorix.Integrations.Properties.Resources.OpenAIQuotaExceeded, exception);
            }
            else if (exception is BadRequestException)
            {
                return new Qframework.Common.Exceptions.FunctionalException(Resources.InvalidProcessDataValue, exception);
            }

            return new Qframework.Common.Exceptions.TechnicalException(Resources.InternalServerError, exception);
        }
    }
}
