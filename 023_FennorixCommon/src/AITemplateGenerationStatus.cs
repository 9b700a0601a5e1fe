/*
 * Lists the possible outcomes of an AI template generation run; Unknown is first and so is the
 * enum's default value.
 */
namespace Fennorix.Common
{
    /// <summary>
    /// AI template generation status.
    /// </summary>
    public enum AITemplateGenerationStatus
    {
        Unknown,
        Success,
        ModerationError,
        GenerationError,
        ServerError,
        CancelledByUser,
        Failure,
        Error,
        Cancelled,
        InsufficientCredits
    }
}
