namespace Qframework.WebCore.Authentication.Sessions;

/// <summary>
/// The back-end session of the current request; a request without one is a guest's.
/// </summary>
public interface IQSession
{
    Guid? SessionId { get; }

    Guid TenantId { get; }

    string? IpAddress { get; }

    bool IsAuthenticated { get; }
}
