namespace Fennorix.Integrations.TuID.DTOs
{
    /// <summary>
    /// State of a sign process as GetSignProcessStatus reports it.
    /// </summary>
    public enum SingProcessStatusDTO
    {
        Pending,
        Signed,
        NotFound
    }
}
