/*
 * Links an id and MaxLength to a required ControlConfiguration, which must be supplied at
 * creation.
 */
namespace Fennorix.Task.Angular.Site.Domain.DataDomain;
public class FlowDataDomain
{
    public Guid Id { get; set; }
    public int MaxLength { get; set; }
    public required ControlConfiguration ControlConfiguration { get; set; }
}
