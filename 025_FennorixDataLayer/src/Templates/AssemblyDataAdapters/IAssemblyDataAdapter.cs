/*
 * Stores and loads assembly binaries by name: PutAssembly saves the bytes with a version string,
 * and GetAssembly returns bytes for a name.
 */
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.AssemblyDataAdapters
{
    public interface IAssemblyDataAdapter
    {
        [ConnectionHandling(ConnectionState.Close)]
        byte[] GetAssembly(string assemblyName, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void PutAssembly(string assemblyName, byte[] content, string version, DataAccessContext context);
    }
}
