/*
 * Posts a file, a context text and a summary length as multipart form data to the function URL
 * passed in, and returns the summary string from the JSON reply. SummarizeAsync builds and sends
 * the form, then HandleResponse turns the reply into either the deserialized object or a
 * FunctionalException. Errors that are not already a FunctionalException, such as network failures
 * or timeouts, are wrapped in one with the generic summarize error message.
 */
namespace Fennorix.Integrations.FennorixAI
{
    using Fennorix.Integrations.FennorixAI.Objects;
    using Fennorix.Integrations.Properties;
    using Newtonsoft.Json;
    using Qframework.Common.Exceptions;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Connection class to Azure function to summarize a file
    /// </summary>
    /// <seealso cref="ISummarizerConnection" />
    internal class SummarizerConnection : ISummarizerConnection
    {
        #region Constants

        /// <summary>
        /// Per-request limit of 600 seconds, ten minutes, set on each new HttpClient before
        /// posting.
        /// </summary>
        private const int HttpClientTimeoutSeconds = 600;

        #endregion

        #region Public methods

        /// <inhericdoc />
        public async Task<string> SummarizeAsync(byte[] fileBytes, string fileName, string context, int length, string azureFunctionUrl)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    using (MultipartFormDataContent form = new MultipartFormDataContent())
                    {
                        form.Add(new ByteArrayContent(fileBytes), "file", fileName);
                        form.Add(new StringContent(context), "context");

                        // Zero means no length was chosen and becomes 5; other values, negative
                        // ones included, are sent unchanged.
                        if (length == 0)
                        {
                            // Default length;
                            length = 5;
                        }

                        form.Add(new StringContent(length.ToString()), "length");
                        client.Timeout = TimeSpan.FromSeconds(HttpClientTimeoutSeconds);

                        // Call azure function
                        HttpResponseMessage response = await client.PostAsync(azureFunctionUrl, form);
                        var resObj = await HandleResponse<SummaryResponse>(response, Resources.SummarizerPostSummarizeError);
                        return resObj.Summary;
                    }
                }
            }
            catch (FunctionalException exFunc)
            {
                // FunctionalExceptions from HandleResponse pass through, so a 400 error text from
                // the function reaches the caller instead of the generic message.
                throw exFunc;
            }
            catch (Exception ex)
            {
                throw new FunctionalException(Resources.SummarizerPostSummarizeError, ex);
            }
        }

        #endregion

        #region Private methods

        private async Task<T> HandleResponse<T>(HttpResponseMessage response, string unexpectedErrorMessage)
        {
            string responseString = await response.Content.ReadAsStringAsync();

            // A 400 body is read as JSON with an error field, whose text becomes the exception
            // message; other non-success codes get the caller's generic message.
            if (response.StatusCode == HttpStatusCode.BadRequest)
            {
                // Deserialize response to get error message
                var errorResponse = JsonConvert.DeserializeObject<AzureFunctionErrorResponse>(responseString);

                // Throw functionalexception with error message in response
                throw new FunctionalException(errorResponse.Error);
            }
            else if (!response.IsSuccessStatusCode)
            {
                // If status code is not success, throw unexpected error
                throw new FunctionalException(unexpectedErrorMessage);
            }

            return JsonConvert.DeserializeObject<T>(responseString);
        }

        #endregion
    }
}
