/*
 * Carries an outcome message, with Success starting as true unless set otherwise.
 */
namespace Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

[Serializable]
public class ActionResultDto
{
    public required string Message { get; set; }
    public bool Success { get; set; } = true;
}
