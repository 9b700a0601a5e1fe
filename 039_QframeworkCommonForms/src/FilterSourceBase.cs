namespace Qframework.Common.Forms
{
    /// <summary>
    /// What the filter sources share: by default a filter text matches whatever its case and accents.
    /// </summary>
    public abstract class FilterSourceBase
    {
        public bool CaseSensitive { get; set; }

        public bool AccentSensitive { get; set; }
    }
}
