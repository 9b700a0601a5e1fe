namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Who a task is addressed to.
    /// </summary>
    public enum TaskAddresseeType
    {
        User,
        WorkQueue,
        External
    }
}
