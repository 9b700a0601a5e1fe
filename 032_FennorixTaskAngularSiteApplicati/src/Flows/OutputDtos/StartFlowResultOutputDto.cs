namespace Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;

/// <summary>
/// Represents the output data transfer object for the result of starting a flow.
/// </summary>
public class StartFlowResultOutputDto
{
    /// <summary>
    /// Gets or sets the ID of the started flow.
    /// </summary>
    public Guid FlowId { get; set; }

    ///  <summary>
    /// Gets or sets the ID of the template of the started flow.
    /// </summary>
    public Guid TemplateId { get; set; }

    /// <summary>
    /// Gets or sets the version ID of the started flow.
    /// </summary>
    public Guid VersionId { get; set; }

    /// <summary>
    /// Gets or sets the correlative number of the started flow.
    /// </summary>
    public int FlowCorrelativeId { get; set; }

    /// <summary>
    /// Gets or sets the name of the started flow.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets the confirmation message to be displayed to the user.
    /// </summary>
    public required string ConfirmationMessageToUser { get; set; }
}
