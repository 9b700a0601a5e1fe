/*
 * Configuration for one control. The six string properties are required and must be given in the
 * object initializer. MaxValue, MinValue, DecimalPositions and HasEmptyOption are nullable and may
 * stay unset.
 */
namespace Fennorix.Task.Angular.Site.Domain.DataDomain;

public class ControlConfiguration
{
    public required string RegularExpression { get; set; }
    public decimal? MaxValue { get; set; }
    public decimal? MinValue { get; set; }
    public int? DecimalPositions { get; set; }
    public required string SpecialMode { get; set; }
    public bool? HasEmptyOption { get; set; }
    public required string DateCompareOperator { get; set; }
    public required string DateToCompare { get; set; }
    public required string DisplaySeconds { get; set; }
    public required string IsAmPmFormat { get; set; }
}
