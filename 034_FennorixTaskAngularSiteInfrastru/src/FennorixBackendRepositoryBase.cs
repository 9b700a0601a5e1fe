/*
 * A shared base for repositories that call the backend over HTTP and turn its replies into domain
 * objects or exceptions. The constructor reads session values and the endpoint URL once, then
 * builds one BackendClient that derived classes reuse for every call. A derived class passes a
 * request delegate and a localization key to HandleRequest, which runs the call, rejects any
 * non-2xx status and wraps every failure in the caller's exception type. It then calls
 * DeserializeResponse. The same JSON settings serve the client and DeserializeResponse, so
 * SystemUtcDateTimeConverter converts dates between UTC and the system time zone in both
 * directions.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Infrastructure.FennorixIntegration.FennorixIntegrationServices;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor;

using System.Threading.Tasks;

public abstract class FennorixBackendRepositoryBase
{
    private readonly Guid _sessionId;
    private readonly string _url;
    private readonly string _ipAddress;
    protected readonly ILocalizationService _localizationService;
    protected readonly BackendClient _client;
    protected readonly bool _isGuest;
    protected readonly Guid _tenantId;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly JsonSerializerSettings _jsonSettings;
    private readonly IDateTimeConversionService _dateTimeConversionService;

    public FennorixBackendRepositoryBase(IConfiguration configuration, IQSession session,
        ILocalizationService localizationService, IHttpContextAccessor httpContextAccessor, ITimeZoneService timeZoneService)
    {
        // A missing session id becomes Guid.Empty and a missing IP address an empty string, and
        // both go unchanged into the client.
        _sessionId = session.SessionId ?? Guid.Empty;
        _tenantId = session.TenantId;
        // GetRequiredSection throws when the section is absent, so no repository can be built
        // without this setting; a section that exists but has a null value gives an empty URL.
        _url = configuration.GetRequiredSection("Endpoints:FennorixBackend:Url").Value ?? string.Empty;
        _ipAddress = session.IpAddress ?? string.Empty;
        _localizationService = localizationService;
        // Fixed for the life of the instance; derived repositories read it to choose between guest
        // and authenticated endpoints.
        _isGuest = !session.IsAuthenticated;
        _httpContextAccessor = httpContextAccessor;
        _dateTimeConversionService = new DateTimeConversionService(timeZoneService);
        _jsonSettings = new JsonSerializerSettings
        {
            Converters = new List<JsonConverter> { new SystemUtcDateTimeConverter(timeZoneService) },
            DateParseHandling = DateParseHandling.DateTime
        };
        // Must come after every other assignment, because GetClient reads the fields set above.
        _client = GetClient();
    }

    protected BackendClient GetClient()
    {
        return new BackendClient(_tenantId, _sessionId, _url, _ipAddress, _httpContextAccessor, _jsonSettings);
    }

    protected static bool IsSuccessStatusCode(HttpResponseMessage response)
    {
        // Accepts 200 through 299 inclusive: 204 passes, while 302 and 404 fail.
        return (int)response.StatusCode >= (int)HttpStatusCode.OK && (int)response.StatusCode < (int)HttpStatusCode.MultipleChoices;
    }

    /// <summary>
    /// TException must have constructors that take a string message, and a message and an inner
    /// exception, or Activator throws. Any exception in the try block, including the one
    /// HandleResponse throws, comes out as a TException with the localized errorKey text and that
    /// exception as its inner exception.
    /// </summary>
    protected async Task<HttpResponseMessage> HandleRequest<TException>(Func<Task<HttpResponseMessage>> request, string errorKey) where TException : Exception, new()
    {
        try
        {
            var response = await request();
            // Runs before the return so a failed status never reaches deserialization.
            await HandleResponse<TException>(response, errorKey);
            return response;
        }
        catch (Exception ex)
        {
            throw (TException)Activator.CreateInstance(typeof(TException), _localizationService.Localize(errorKey), ex)!;
        }
    }

    protected async Task<T?> DeserializeResponse<T>(HttpResponseMessage response)
    {
        return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(), _jsonSettings);
    }

    protected List<KeyValuePair<Guid, string?>> NormalizeDataIdsWithValues(List<KeyValuePair<Guid, string?>> data)
    {
        return _dateTimeConversionService.NormalizeDataIdsWithValues(data);
    }

    private async Task HandleResponse<TException>(HttpResponseMessage response, string errorMessageKey) where TException : Exception
    {
        if (IsSuccessStatusCode(response)) return;

        var innerException = await response.Content.ReadAsStringAsync();
        // If the body has no Message, or deserializes to null, the localized key text is used
        // instead. A body that is not JSON makes DeserializeObject throw, and HandleRequest's
        // catch then wraps that exception.
        var message = JsonConvert.DeserializeObject<ExceptionResponse>(innerException, _jsonSettings)?.Message;
        message ??= _localizationService.Localize(errorMessageKey);
        // Only the one-argument constructor is used here; HandleRequest's catch then wraps this
        // exception again.
        throw (TException)Activator.CreateInstance(typeof(TException), message)!;
    }
}

/// <summary>
/// Applies to DateTime and DateTime? members only. Incoming wall-clock times are read as
/// system-zone times and stored as UTC; outgoing UTC values are shifted back into the system zone.
/// </summary>
public class SystemUtcDateTimeConverter : JsonConverter
{
    private readonly ITimeZoneService _timeZoneService;

    public SystemUtcDateTimeConverter(ITimeZoneService timeZoneService)
    {
        _timeZoneService = timeZoneService;
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(DateTime) || objectType == typeof(DateTime?);
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            // A JSON null gives null, which fits DateTime? properties.
            return null;
        }

        var systemTimeZone = _timeZoneService.SystemTimeZone;
        var value = reader.Value;
        if (reader.TokenType == JsonToken.Date && value is DateTime date)
        {
            // Any Kind or offset the reader attached is dropped, and the wall-clock value is read
            // as system-zone time. For example, 10:00 in a system zone at UTC+1 becomes 09:00 UTC.
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), systemTimeZone);
        }

        var dateString = value as string;
        // A string token arrives when the reader has not already parsed the date itself; it gets
        // the same system-zone-to-UTC treatment.
        if (reader.TokenType == JsonToken.String && DateTime.TryParse(dateString, null, System.Globalization.DateTimeStyles.RoundtripKind, out var dateTime))
        {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), systemTimeZone);
        }
        // Numbers, booleans and strings that cannot be parsed as dates all end here.
        throw new JsonSerializationException($"Unexpected token {reader.TokenType} when parsing date.");
    }

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        var systemTimeZone = _timeZoneService.SystemTimeZone;
        if (value == null)
        {
            writer.WriteNull();
            return;
        }

        if (value is DateTime date)
        {
            // The value is treated as UTC, so 09:00 becomes 10:00 in a zone at UTC+1.
            // ConvertTimeFromUtc rejects a value whose Kind is Local.
            var dateToSend = TimeZoneInfo.ConvertTimeFromUtc(date, systemTimeZone);
            writer.WriteValue(dateToSend.ToString("o"));
            return;
        }
        // Any non-DateTime value that reaches this converter throws.
        throw new JsonSerializationException($"Unexpected value type {value.GetType()} when writing date.");
    }
}
