using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Qframework.Common.Exceptions;
using Fennorix.Integrations.TuID;
using Fennorix.Integrations.TuID.DTOs;
using Fennorix.Integrations.TuID.Exceptions;
using Fennorix.Integrations.TuID.Services.ExternalDTOs.Request;
using Fennorix.Integrations.TuID.Services.ExternalDTOs.Response;

namespace Fennorix.Integrations.Services.TuID
{
    /// <summary>
    /// HTTP client of the signing service: gets a client-credentials token from the named
    /// authorization server, then creates, reads and deletes sign processes with it. Each call
    /// builds and disposes its own HttpClient.
    /// </summary>
    internal class TuIDClient : ITuIDClient
    {
        private readonly Uri _baseUri;
        private readonly string _apiKey;
        private readonly string _authServerName;

        /// <param name="host">Host name of the service, or a base URL with its scheme.</param>
        /// <param name="apiKey">Basic credential sent to the token endpoint.</param>
        /// <param name="authServerName">Authorization server that issues the token.</param>
        public TuIDClient(string host, string apiKey, string authServerName)
        {
            // All three values are required, and whitespace-only counts as missing, so a
            // half-configured client fails here rather than on its first call.
            if (string.IsNullOrWhiteSpace(host) || string.IsNullOrWhiteSpace(apiKey) || string.IsNullOrWhiteSpace(authServerName))
            {
                throw new FunctionalException(TuIDErrorCodesAndMessages.EmptyConfigurationParametersMessage);
            }

            // A host without "://" gets the HTTPS scheme constant prefixed; a full URL is kept as
            // given.
            var baseUrl = host.Contains("://") ? host : TuIDConnectionConsts.HttpsScheme + "://" + host;
            // The base URI must end in exactly one slash, or relative endpoints would replace its
            // last path segment; "h/api//" becomes "h/api/".
            _baseUri = new Uri(baseUrl.TrimEnd('/') + "/");
            _apiKey = apiKey;
            _authServerName = authServerName;
        }

        public async Task<CreateSignProcessResponseDTO> CreateSignProcess(CreateSignProcessDTO input)
        {
            var process = new CreateSignProcessRequestExternalDTO
            {
                ProcessType = TuIDConnectionConsts.ProcessType,
                FinishCallbackUrl = input.CallbackUrl,
                Signer = new SignerRequestExternalDTO
                {
                    SignaturePolicyId = TuIDConnectionConsts.SignaturePolicyId,
                    Parameters = new ParametersRequestExternalDTO
                    {
                        Type = TuIDConnectionConsts.TypePadesBes,
                        DefaultDigestAlgorithm = TuIDConnectionConsts.DefaultDigestAlgorithm,
                        ContactInfo = input.ContactInfo,
                        Reason = input.Reason,
                        SignatureField = GetSignatureField(input)
                    }
                }
            };

            // Each call fetches a fresh token first, and both the client and the multipart body
            // are disposed when the request ends.
            using (var client = await GetAuthorizedClient())
            using (var form = new MultipartFormDataContent())
            {
                // The process description goes as a JSON part; the PDF goes as a file part named
                // after the document field, with a .pdf extension.
                form.Add(new StringContent(JsonConvert.SerializeObject(process), Encoding.UTF8, TuIDConnectionConsts.ContentTypeApplicationJson), TuIDConnectionConsts.ProcessFieldName);
                var document = new ByteArrayContent(input.Document);
                document.Headers.ContentType = new MediaTypeHeaderValue(TuIDConnectionConsts.ContentTypeApplicationPdf);
                form.Add(document, TuIDConnectionConsts.DocumentFieldName, TuIDConnectionConsts.DocumentFieldName + ".pdf");

                var response = await client.PostAsync(TuIDConnectionConsts.SignerProcessesEndpoint, form);
                // A failing status throws before any JSON is read.
                var external = await ReadJson<CreateSignProcessResponseExternalDTO>(response);
                return TuIDMapper.ToCreateSignProcessResponseDto(external);
            }
        }

        public async Task<GetSignProcessResponseDTO> GetSignProcessAsync(string signProcessId)
        {
            using (var client = await GetAuthorizedClient())
            {
                // The id is escaped before being formatted into the path, so slashes or spaces in
                // it cannot change the route.
                var response = await client.GetAsync(string.Format(TuIDConnectionConsts.SignProcessEndpoint, Uri.EscapeDataString(signProcessId)));
                var external = await ReadJson<GetSignProcessResponseExternalDTO>(response);
                return TuIDMapper.ToGetSignProcessResponseDto(external);
            }
        }

        public async Task<GetDocumentResponseDTO> GetDocumentAsync(string documentId)
        {
            using (var client = await GetAuthorizedClient())
            {
                var response = await client.GetAsync(string.Format(TuIDConnectionConsts.GetDocumentEndpoint, Uri.EscapeDataString(documentId)));
                // The document comes back as raw bytes, not JSON, so only the status is checked.
                await ThrowIfNotSuccess(response);
                return new GetDocumentResponseDTO { Document = await response.Content.ReadAsByteArrayAsync() };
            }
        }

        public async Task DeleteSignProcessAsync(string signProcessId)
        {
            using (var client = await GetAuthorizedClient())
            {
                var response = await client.DeleteAsync(string.Format(TuIDConnectionConsts.SignProcessEndpoint, Uri.EscapeDataString(signProcessId)));
                await ThrowIfNotSuccess(response);
            }
        }

        /// <summary>
        /// A signature field given as JSON is sent as it is; otherwise one is placed from the
        /// position values, on the last page unless Page says otherwise. With neither, the
        /// signature is not visible and no field is sent.
        /// </summary>
        private static SignatureFieldRequestExternalDTO GetSignatureField(CreateSignProcessDTO input)
        {
            // JSON, when given, wins, and the position, page and style values are then ignored.
            if (!string.IsNullOrWhiteSpace(input.SignatureFieldJson))
            {
                SignatureFieldRequestExternalDTO field;
                try
                {
                    field = JsonConvert.DeserializeObject<SignatureFieldRequestExternalDTO>(input.SignatureFieldJson);
                }
                catch (JsonException ex)
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.SignatureFieldInvalidJsonFormatMessage(ex.Message));
                }

                // The JSON literal null deserializes without an exception to a null field, so it
                // is rejected here.
                if (field == null)
                {
                    throw new FunctionalException(TuIDErrorCodesAndMessages.SignatureFieldEmptyOrInvalidMessage);
                }

                return field;
            }

            // Any single position value is enough to place a field; the missing ones are sent as
            // 0.
            var hasPosition = input.SignatureXPosition.HasValue || input.SignatureYPosition.HasValue
                || input.SignatureWidth.HasValue || input.SignatureHeight.HasValue;
            // Styles alone still produce a field, at 0,0 with zero size unless positions are
            // given.
            if (!hasPosition && !input.SignWithStyles)
            {
                return null;
            }

            return new SignatureFieldRequestExternalDTO
            {
                Name = TuIDConnectionConsts.SignatureFieldNamePrefix + Guid.NewGuid().ToString("N"),
                Location = new LocationRequestExternalDTO
                {
                    Page = new PageRequestExternalDTO { Number = string.IsNullOrWhiteSpace(input.Page) ? TuIDConnectionConsts.LastPage : input.Page.Trim() },
                    Rectangle = new RectangleRequestExternalDTO
                    {
                        X = input.SignatureXPosition ?? 0,
                        Y = input.SignatureYPosition ?? 0,
                        Width = input.SignatureWidth ?? 0,
                        Height = input.SignatureHeight ?? 0
                    }
                },
                Appearance = input.SignWithStyles ? new AppearanceRequestExternalDto
                {
                    SignatureDetails = new SignatureDetailsRequestExternalDTO
                    {
                        Font = new SignatureFontRequestExternalDTO
                        {
                            Name = input.FontName,
                            Size = input.FontSize,
                            Style = input.FontStyle?.Trim().ToLower()
                        },
                        Details = new List<DetailRequestExternalDTO>
                        {
                            new DetailRequestExternalDTO { Type = "name", Title = TuIDConnectionConsts.SignatureDetailNameTitle },
                            new DetailRequestExternalDTO { Type = "date", Title = TuIDConnectionConsts.SignatureDetailDateTitle }
                        }
                    }
                } : null
            };
        }

        /// <summary>
        /// Gets a token from "trustedx-authserver/oauth/{authServerName}/token" and returns a
        /// client that sends it as a bearer token.
        /// </summary>
        private async Task<HttpClient> GetAuthorizedClient()
        {
            // A new token is requested on every operation; none is kept between calls.
            var tokenPath = TuIDConnectionConsts.TokenEndpoint + "/" + _authServerName + "/" + TuIDConnectionConsts.TokenPath;
            TokenResponseExternalDTO token;
            using (var tokenClient = new HttpClient { BaseAddress = _baseUri })
            {
                // The API key goes only to the token endpoint; the returned client carries the
                // bearer token instead.
                tokenClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(TuIDConnectionConsts.AuthorizationScheme, _apiKey);
                var form = new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "grant_type", TuIDConnectionConsts.GrantType },
                    { "scope", TuIDConnectionConsts.Scope }
                });
                // A failed token request throws here, so no client is created.
                token = await ReadJson<TokenResponseExternalDTO>(await tokenClient.PostAsync(tokenPath, form));
            }

            // The caller owns this client and disposes it.
            var client = new HttpClient { BaseAddress = _baseUri };
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(TuIDConnectionConsts.BearerScheme, token.AccessToken);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(TuIDConnectionConsts.ContentTypeApplicationJson));
            return client;
        }

        private static async Task<T> ReadJson<T>(HttpResponseMessage response)
        {
            await ThrowIfNotSuccess(response);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// 404 means the process is unknown; any other failure carries the service's error text.
        /// </summary>
        private static async Task ThrowIfNotSuccess(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                return;
            }

            // The body is read as text first so that an error body that is not JSON still leaves a
            // message.
            var body = await response.Content.ReadAsStringAsync();
            // A body that is not JSON leaves error null, and the message then holds just the
            // prefix and the status code.
            ErrorResponseExternalDTO error = null;
            try
            {
                error = JsonConvert.DeserializeObject<ErrorResponseExternalDTO>(body);
            }
            catch (JsonException)
            {
            }

            // Trailing spaces from missing error fields are trimmed; a 502 with an empty body
            // gives the prefix followed by " 502".
            var message = $"{TuIDErrorCodesAndMessages.NotSuccessStatusCodeMessage} {(int)response.StatusCode} {error?.Error} {error?.ErrorDescription}".TrimEnd();
            // Only 404 maps to ProcessNotFoundException, on every call including the token,
            // document and delete requests; all other failures are HttpRequestException.
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new ProcessNotFoundException(message);
            }

            throw new HttpRequestException(message);
        }
    }
}
