using System.Threading.Tasks;

namespace Fennorix.Integrations.OpenAI
{
    /// <summary>
    /// Interface for interacting with the OpenAI API.
    /// </summary>
    public interface IOpenAIClient
    {
        /// <summary>
        /// Sends a moderation request to the OpenAI API.
        /// </summary>
        /// <param name="request">The moderation request.</param>
        /// <returns>The moderation response.</returns>
        Task<ModerationResponse> Moderate(ModerationRequest request);

        /// <summary>
        /// Sends a chat completion request to the OpenAI API.
        /// </summary>
        /// <param name="request">The chat request.</param>
        /// <returns>The chat response.</returns>
        Task<ChatResponse> ChatCompletion(ChatRequest request);
    }
}
