namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// IAssemblyInfo
    /// </summary>
    public interface IAssemblyInfo
    {
        /// <summary>
        /// AssemblyName - Internal and external API name
        /// </summary>
        string AssemblyName { get; }

        /// <summary>
        /// AssemblyVersion - API Version
        /// </summary>
        string AssemblyVersion { get; }
    }
}
