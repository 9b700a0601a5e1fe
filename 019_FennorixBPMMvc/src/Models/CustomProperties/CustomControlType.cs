namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The designer's own controls a <see cref="BPMPropertyModel"/> is drawn with.
    /// </summary>
    public enum CustomControlType
    {
        None,
        KeyValueParameterMapping
    }
}
