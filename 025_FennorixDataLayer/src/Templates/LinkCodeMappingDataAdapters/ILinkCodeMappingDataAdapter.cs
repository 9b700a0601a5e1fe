using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer;

namespace Fennorix.DataLayer.Templates.LinkCodeMappingDataAdapters
{
    /// <summary>
    /// DataAdapter for LinkCodeMappingDataAdapter.
    /// </summary>
    public interface ILinkCodeMappingDataAdapter
    {
        /// <summary>
        /// Gets original link by code.
        /// </summary>
        string GetOriginalLink(string code);

        /// <summary>
        /// Create new link.
        /// </summary>
        void Save(string code, string link);

        /// <summary>
        /// Gets link for short link generation based on hash.
        /// </summary>
        string GetCode(string link);
    }
}
