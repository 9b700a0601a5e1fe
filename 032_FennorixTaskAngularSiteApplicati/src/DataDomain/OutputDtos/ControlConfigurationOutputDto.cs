namespace Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;

/// <summary>
/// Represents the control configuration for a data domain output.
/// </summary>
public class ControlConfigurationOutputDto
{
    /// <summary>
    /// Gets or sets the regular expression used for validation.
    /// </summary>
    public required string RegularExpression { get; set; }

    /// <summary>
    /// Gets or sets the special mode of the control.
    /// </summary>
    public required string SpecialMode { get; set; }

    /// <summary>
    /// Gets or sets the comparison operator used for date comparisons.
    /// </summary>
    public required string DateCompareOperator { get; set; }

    /// <summary>
    /// Gets or sets the date to compare with.
    /// </summary>
    public required string DateToCompare { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether to display seconds in the control.
    /// </summary>
    public required string DisplaySeconds { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the control is in AM/PM format.
    /// </summary>
    public required string IsAmPmFormat { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the control has an empty as an option.
    /// </summary>
    public bool? HasEmptyOption { get; set; }

    /// <summary>
    /// Gets or sets the maximum value allowed in the control.
    /// </summary>
    public decimal MaxValue { get; set; }

    /// <summary>
    /// Gets or sets the minimum value allowed in the control.
    /// </summary>
    public decimal MinValue { get; set; }

    /// <summary>
    /// Gets or sets the number of decimal positions allowed in the control.
    /// </summary>
    public int DecimalPositions { get; set; }
}
