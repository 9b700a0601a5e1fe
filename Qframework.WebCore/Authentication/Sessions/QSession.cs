using Microsoft.AspNetCore.Http;

namespace Qframework.WebCore.Authentication.Sessions;

/// <summary>
/// Reads the session from the current request: the back-end session id and the tenant from the
/// SessionId and TenantId headers (else cookies of those names), the caller's address from the
/// connection. A request with no valid session id is a guest's.
/// </summary>
public class QSession : IQSession
{
    private readonly IHttpContextAccessor _httpContextAccessor;

    public QSession(IHttpContextAccessor httpContextAccessor)
    {
        _httpContextAccessor = httpContextAccessor;
    }

    public Guid? SessionId => Guid.TryParse(Read("SessionId"), out var sessionId) && sessionId != Guid.Empty ? sessionId : null;

    public Guid TenantId => Guid.TryParse(Read("TenantId"), out var tenantId) ? tenantId : Guid.Empty;

    public string? IpAddress => _httpContextAccessor.HttpContext?.Connection.RemoteIpAddress?.ToString();

    public bool IsAuthenticated => SessionId != null;

    private string? Read(string name)
    {
        var request = _httpContextAccessor.HttpContext?.Request;
        if (request == null)
        {
            return null;
        }

        var header = request.Headers[name].ToString();
        return string.IsNullOrEmpty(header) ? request.Cookies[name] : header;
    }
}
