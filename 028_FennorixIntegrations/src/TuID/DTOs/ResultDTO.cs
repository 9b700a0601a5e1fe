/*
 * Holds the result status text of a signing process.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class ResultDTO 
    {
        public string Status { get; set; }
    }


}
