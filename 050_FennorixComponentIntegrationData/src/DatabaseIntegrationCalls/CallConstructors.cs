namespace Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls
{
    /// <summary>
    /// A query call on one table or view of the component.
    /// </summary>
    public partial class QueryCall
    {
        public QueryCall(string targetName, DatabaseIntegrationClass componentClass) : base(targetName, componentClass)
        {
        }
    }

    /// <summary>
    /// A call to one stored procedure of the component.
    /// </summary>
    public partial class StoredProcedureCall
    {
        public StoredProcedureCall(string targetName, DatabaseIntegrationClass componentClass) : base(targetName, componentClass)
        {
        }
    }

    /// <summary>
    /// An upsert (insert or update) call on one table of the component.
    /// </summary>
    public partial class UpsertCall
    {
        public UpsertCall(string targetName, DatabaseIntegrationClass componentClass) : base(targetName, componentClass)
        {
        }
    }
}
