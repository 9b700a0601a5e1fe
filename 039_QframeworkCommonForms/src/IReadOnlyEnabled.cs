namespace Qframework.Common.Forms
{
    /// <summary>
    /// A form that can be opened to look only.
    /// </summary>
    public interface IReadOnlyEnabled
    {
        bool IsReadOnly { get; set; }
    }
}
