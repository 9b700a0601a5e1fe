/*
 * Adds a required Entity of reference type to the outcome and message.
 */
namespace Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

public class EntityActionResultDto<T> : ActionResultDto where T : class
{
    public required T Entity { get; set; }
}
