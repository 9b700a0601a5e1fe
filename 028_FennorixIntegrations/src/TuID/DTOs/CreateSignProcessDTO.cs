/*
 * Input for creating a signing process: the document bytes plus optional signature box position
 * and size, page, font settings, contact and reason texts, a styles flag, signature-field JSON and
 * a callback URL.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class CreateSignProcessDTO
    {
        public byte[] Document { get; set; }
        public int? SignatureXPosition { get; set; }
        public int? SignatureYPosition { get; set; }
        public int? SignatureWidth { get; set; }
        public int? SignatureHeight { get; set; }
        public string Page { get; set; }
        public string FontName { get; set; }
        public int? FontSize { get; set; }
        public string FontStyle { get; set; }
        public string ContactInfo { get; set; }
        public string Reason { get; set; }
        public bool SignWithStyles { get; set; }
        public string SignatureFieldJson { get; set; }
        public string CallbackUrl { get; set; }
    }
}
