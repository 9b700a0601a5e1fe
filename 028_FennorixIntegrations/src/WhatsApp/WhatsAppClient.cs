/*
 * Sends WhatsApp messages and looks up their status through Twilio's REST API with Basic
 * authentication. Each send or status call opens its own HttpClient, sends one request per item in
 * order, awaiting each before the next, and funnels every reply through HandleResponse into a
 * TwilioResponse. Successes and failures are collected per recipient or sid, and the aggregate
 * response type decides whether the whole call throws.
 */
using Fennorix.Integrations.Constants;
using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Qframework.Common.Exceptions;
using Fennorix.Integrations.Properties;

namespace Fennorix.Integrations.WhatsApp
{
    public class WhatsAppClient : IWhatsAppClient
    {
        private readonly string _accountSid;
        private readonly string _authToken;
        private readonly string _twilioUrl = "https://api.twilio.com/2010-04-01/Accounts";
        private readonly string _from;

        public WhatsAppClient(WhatsAppCredentials credentials)
        {
            // Validation runs first and throws before any field is set. The sender gets a leading
            // '+' if missing, and that change is written back into the caller's credentials
            // object.
            WhatsAppValidator.ThrowIfInvalid(credentials);

            _accountSid = credentials.AccountSid;
            _authToken = credentials.AuthToken;

            if (!credentials.FromPhoneNumber.StartsWith("+"))
            {
                credentials.FromPhoneNumber = "+" + credentials.FromPhoneNumber;
            }

            _from = credentials.FromPhoneNumber;
        }

        public async Task<SendMessageResponse> SendMessageAsync(IEnumerable<SendMessageRequest> messages)
        {
            List<string> sentIds = new List<string>();
            List<string> sentRecipients = new List<string>();
            List<string> errorRecipients = new List<string>();

            using (HttpClient client = GetHttpClient())
            {
                foreach (var message in messages)
                {
                    // The sender is appended to every message's fields, after To and Body.
                    var contentPairs = message.ToKeyValuePair()
                        .Append(new("From", $"whatsapp:{_from}"));

                    var responseMessage = await client.PostAsync(GetSendMessageUrl(), new FormUrlEncodedContent(contentPairs));
                    // A non-2xx reply comes back as an error response rather than an exception, so
                    // one bad recipient does not stop the loop; network failures from PostAsync
                    // still propagate.
                    var response = await HandleResponse(responseMessage);

                    if (response.IsError)
                    {
                        errorRecipients.Add(message.To);
                    }
                    else
                    {
                        sentIds.Add(response.Sid);
                        sentRecipients.Add(message.To);
                    }
                }   
            }

            SendMessageResponse sendMessageResponse = new(sentIds, sentRecipients, errorRecipients);

            // When this throws, the ids collected for messages already accepted are not returned
            // to the caller.
            if (sendMessageResponse.HasError)
            {
                throw new FunctionalException(Resources.WhatsAppNoMessageSent);
            }


            return sendMessageResponse;
        }

        /// <summary>
        /// Same flow as SendMessageAsync, but the fields carry a template sid and JSON variables
        /// instead of a body.
        /// </summary>
        public async Task<SendMessageResponse> SendMessageWithTemplateAsync(IEnumerable<SendMessageWithTemplateRequest> messages)
        {
            List<string> sentIds = new List<string>();
            List<string> sentRecipients = new List<string>();
            List<string> errorRecipients = new List<string>();

            using (HttpClient client = GetHttpClient())
            {
                foreach (var message in messages)
                {
                    var contentPairs = message.ToKeyValuePair()
                        .Append(new("From", $"whatsapp:{_from}"));

                    var responseMessage = await client.PostAsync(GetSendMessageUrl(), new FormUrlEncodedContent(contentPairs));
                    var response = await HandleResponse(responseMessage);

                    if (response.IsError)
                    {
                        errorRecipients.Add(message.To);
                        var errorId = string.IsNullOrEmpty(response.Sid) ? string.Empty : response.Sid;
                    }
                    else
                    {
                        sentIds.Add(response.Sid);
                        sentRecipients.Add(message.To);
                    }
                }
            }

            SendMessageResponse sendMessageResponse = new(sentIds, sentRecipients, errorRecipients);

            if (sendMessageResponse.HasError)
            {
                throw new FunctionalException(Resources.WhatsAppNoMessageSent);
            }


            return sendMessageResponse;
        }

        public async Task<GetMessageStatusResponse> GetMessageStatusAsync(IEnumerable<GetMessageStatusRequest> requests)
        {
            List<string> processedStatus = new List<string>();

            using (HttpClient client = GetHttpClient())
            {
                foreach (var request in requests)
                {
                    // Entries are added in request order, one per sid, so index i of the result
                    // matches the i-th request.
                    var responseMessage = await client.GetAsync(GetFetchMessageUrl(request.MessageSid));
                    var response = await HandleResponse(responseMessage);

                    if (response.IsError)
                    {
                        // A failed lookup still contributes an entry: error text built from the
                        // HTTP status name takes the place of the status.
                        processedStatus.Add(string.Format(Resources.WhatsAppErrorFetchingStatus, response.ErrorCode));
                    }
                    else
                        processedStatus.Add(response.Status);
                }
                GetMessageStatusResponse messageStatusResponse =  new GetMessageStatusResponse(processedStatus);

                // Unlike the send methods, this raises a plain Exception.
                if (messageStatusResponse.HasError)
                {
                    throw new Exception(Resources.WhatsAppNoMessageStatusObtained);
                }

                return new GetMessageStatusResponse(processedStatus);
            }
        }

        public string GetSendMessageUrl()
        {
            // Example: account "AC1" gives the base URL followed by "/AC1/Messages.json".
            return _twilioUrl + "/" + _accountSid + "/Messages.json";
        }

        public string GetFetchMessageUrl (string sid)
        {
            // For sid "SM9" the path ends in "/AC1/Messages/SM9.json".
            return _twilioUrl + "/" + _accountSid + "/Messages/" + sid + ".json";
        }

        private async Task<TwilioResponse> HandleResponse(HttpResponseMessage response)
        {
            // The body is read even on a failed status but is then ignored in that case.
            string content = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                // ErrorCode holds the HttpStatusCode name, e.g. "NotFound" for 404, and Status
                // stays null, so IsError is true.
                TwilioResponse customError = new TwilioResponse
                {
                    ErrorCode = response.StatusCode.ToString(),
                };

                return customError;
            }

            // On success Json.NET maps the sid, status and error_code fields.
            var responseObject = JsonConvert.DeserializeObject<TwilioResponse>(content);

            return responseObject;
        }

        private HttpClient GetHttpClient()
        {
            HttpClient client = new HttpClient();

            var authScheme = "Basic";
            // The header value is the Base64 of "sid:token" encoded as ASCII.
            var byteArray = Encoding.ASCII.GetBytes($"{_accountSid}:{_authToken}");

            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(authScheme, Convert.ToBase64String(byteArray));

            // The caller owns the client and disposes it through its using block.
            return client;
        }
    }
}
