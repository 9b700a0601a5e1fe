/*
 * Declares a contract that exposes a read-only Subject string for mail steps.
 */
namespace Fennorix.Steps.RunTime.Interfaces
{
    public interface IMailStep
    {
        string Subject { get; }
    }
}
