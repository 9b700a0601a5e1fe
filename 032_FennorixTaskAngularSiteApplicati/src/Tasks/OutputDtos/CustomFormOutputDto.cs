namespace Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;

/// <summary>
/// Represents the output data transfer object for a custom form.
/// </summary>
public class CustomFormOutputDto
{
    /// <summary>
    /// Gets or sets the ID.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the ID of the associated Template Version.
    /// </summary>
    public Guid TemplateVersionId { get; set; }

    /// <summary>
    /// Gets or sets the name of the form.
    /// </summary>
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets the description of the form.
    /// </summary>
    public required string Description { get; set; }

    /// <summary>
    /// Gets or sets the content of the form.
    /// </summary>
    public required string Content { get; set; }
}
