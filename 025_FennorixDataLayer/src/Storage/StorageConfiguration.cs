namespace Fennorix.DataLayer.Storage
{
    /// <summary>
    /// The configuration a store is made from, as IDataAdapterFactory names it.
    /// </summary>
    public class StorageConfiguration
    {
    }
}
