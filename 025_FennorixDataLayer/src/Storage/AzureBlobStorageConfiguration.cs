namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// The configuration of an Azure Blob store, as IDataAdapterFactory names it.
    /// </summary>
    public class AzureBlobStorageConfiguration
    {
    }
}
