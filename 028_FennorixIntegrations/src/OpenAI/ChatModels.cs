/*
 * Data shapes for a chat-completion integration: ChatInputDTO and ChatOutputDTO hold caller-side
 * settings and results, while ChatRequest, ChatResponse and Message are the wire shapes that
 * Newtonsoft serializes with snake_case names. ChatRequest normalizes values in its setters,
 * turning counts below 1 into null and clamping penalties and sampling values into fixed ranges.
 * Format, Choice and TokenUsage are nested types used only through ChatRequest and ChatResponse.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Fennorix.Integrations.OpenAI
{
  public class ChatInputDTO
  {
    public string UserMessage { get; set; }
    public string SystemPrompt { get; set; } 
    public string ChatHistoryJson { get; set; }
    public float FrequencyPenalty { get; set; }
    public int MaxTokens { get; set; } 
    public int NumberOfChoices { get; set; }
    public float PresencePenalty { get; set; }
    public string ResponseFormat { get; set; }
    public float Temperature { get; set; } 
    public float TopP { get; set; }
    public string Model { get; set; }
}

    public class ChatOutputDTO
    {
      /// <summary>
      /// Starts as an empty list, so results can be added without a null check.
      /// </summary>
      public List<string> Responses { get; set; } = new List<string> { };
      public string ChatHistoryJson {  get; set; }
      public string FinishReason { get; set; }
      public int TotalUsage { get; set; }
      public string ResponseJson { get; set; }
    }

    /// <summary>
    /// The snake_case strategy maps, for example, MaxTokens to "max_tokens" and ResponseFormat to
    /// "response_format".
    /// </summary>
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]
    public class ChatRequest
    {
      /// <summary>
      /// Starts empty, so messages can be appended straight away.
      /// </summary>
      public List<Message> Messages { get; set; } = new List<Message> { };
      public ChatGPTModel Model { get; set; }
      public Format ResponseFormat { get; set; }
      private int? _maxTokens;
      public int? MaxTokens
      {
        get => _maxTokens;
        // Any value below 1 is stored as null: 0 or -5 become null and 1 stays 1. A null input
        // stays null because a lifted comparison with null is false.
        set => _maxTokens = value < 1 ? null : value;
      }
      private int? _numberOfChoices;
      /// <summary>
      /// The explicit name "n" overrides the snake_case strategy, which would otherwise produce
      /// "number_of_choices".
      /// </summary>
      [JsonProperty("n")]
      public int? NumberOfChoices
      {
        get => _numberOfChoices;
        set => _numberOfChoices = value < 1 ? null : value;
      }
     

      private float _frequencyPenalty;
      public float FrequencyPenalty
      {
        get => _frequencyPenalty;
        // Out-of-range values are pinned to the nearest bound, so 3.5 is stored as 2.0 and -2.5 as
        // -2.0.
        set => _frequencyPenalty = Clamp(value, -2.0f, 2.0f);
      }

      private float _presencePenalty;
      public float PresencePenalty
      {
        get => _presencePenalty;
        set => _presencePenalty = Clamp(value, -2.0f, 2.0f);
      }

      private float _temperature;
      public float Temperature
      {
        get => _temperature;
        // Temperature is kept within 0 to 2, so 2.7 becomes 2.0 and -0.1 becomes 0.0.
        set => _temperature = Clamp(value, 0.0f, 2.0f);
      }

      private float _topP;
      public float TopP
      {
        get => _topP;
        // TopP is kept within 0 to 1.
        set => _topP = Clamp(value, 0.0f, 1.0f);
      }

      /// <summary>
      /// NaN passes through unchanged, because both comparisons are false for NaN.
      /// </summary>
      private float Clamp(float value, float min, float max)
      {
        if (value < min)
          return min;
        else if (value > max)
          return max;
        else
          return value;
      }
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]
    public class Format {
      public ChatGPTResponseFormat Type { get; set; }
      /// <summary>
      /// The implicit conversion lets a ChatGPTResponseFormat value be assigned directly to
      /// ResponseFormat, which wraps it in an object with a single "type" field.
      /// </summary>
      public static implicit operator Format(ChatGPTResponseFormat type) => new Format { Type = type };
      }
    }

    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]
    public class ChatResponse
    {
      public string Id { get; set; }
      public string Object { get; set; }
      public long Created { get; set; }
      public string Model { get; set; }
      public string SystemFingerprint { get; set; }
      public List<Choice> Choices { get; set; } = new List<Choice> { };
      public TokenUsage Usage { get; set; }
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]
    public class Choice
        {
            public int Index { get; set; }
            public Message Message { get; set; }
            public string FinishReason { get; set; }
        }
    [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]
    public class TokenUsage
        {
            public int PromptTokens { get; set; }
            public int CompletionTokens { get; set; }
            public int TotalTokens { get; set; }
        }
    }

  [JsonObject(NamingStrategyType = typeof(Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy))]

  public class Message
    {
      public ChatGPTRole Role { get; set; }
      public string Content { get; set; }

      /// <summary>
      /// With no parameterless constructor, Newtonsoft builds Message through this constructor,
      /// matching the "role" and "content" JSON fields to the parameters by name.
      /// </summary>
      public Message(ChatGPTRole role, string content)
      {
        Role = role;
        Content = content;
      }
    }

  public class ModerationOutputDTO
  {
    public bool Flagged { get; set; }
    public List<string> FlaggedCategories { get; set; }
    public string CategoryScoresJson {  get; set; }
  }

}
