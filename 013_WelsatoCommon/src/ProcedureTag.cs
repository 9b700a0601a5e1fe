namespace Welsato.Common
{
    /// <summary>
    /// The tags that stand for a setting of the procedure.
    /// </summary>
    public enum ProcedureTag
    {
        ConnectionString,
        DataModelFile
    }
}
