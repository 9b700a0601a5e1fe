namespace Fennorix.Integrations.FennorixAI
{
    using System.Threading.Tasks;

    /// <summary>
    /// Sends a file to the summarizer function and returns its summary.
    /// </summary>
    internal interface ISummarizerConnection
    {
        /// <summary>
        /// Posts the file with its context and the wanted summary length (0 for the default) to
        /// the function at <paramref name="azureFunctionUrl"/>.
        /// </summary>
        Task<string> SummarizeAsync(byte[] fileBytes, string fileName, string context, int length, string azureFunctionUrl);
    }
}
