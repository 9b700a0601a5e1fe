namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The fields of a data source command's row: its value, then its description.
    /// </summary>
    public enum SourceCommandFieldIndexEnum
    {
        Value,
        Description
    }
}
