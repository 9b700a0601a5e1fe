/*
 * Maps to a JSON object with the keys server_filename and filename. ProcessTaskRequest carries an
 * array of these.
 */
using Newtonsoft.Json;

namespace Fennorix.Integrations.ILovePDF.Objects
{
    [JsonObject]
    public class ProcessedFileData
    {
        [JsonProperty("server_filename")]
        public string ServerFilename { get; set; }

        [JsonProperty("filename")]
        public string Filename { get; set; }
    }
}
