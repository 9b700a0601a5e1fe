/*
 * Result of guest-task second-factor validation, with a success flag and an updated token.
 */
namespace Fennorix.BusinessLayer.Messages.Security
{
    public class GuestTask2FAValidationResponse
    {
        public bool Success { get; set; }
        public string UpdatedToken { get; set; }
    }
}
