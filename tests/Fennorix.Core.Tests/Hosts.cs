/*
 * Runs a host application built by its own factory on an OS-chosen loopback port, and returns it
 * with an HttpClient aimed at the address the server actually bound.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;

namespace Fennorix.Core.Tests;

/// <summary>
/// Starts a host's own application, as its Main builds it, on a free 127.0.0.1 port.
/// </summary>
public static class Hosts
{
    public static async System.Threading.Tasks.Task<(WebApplication App, HttpClient Client)> Start(Func<string[], WebApplication> createApp, params string[] settings)
    {
        // With port 0 in --urls the server picks the port, so the real address is only known after
        // StartAsync, from IServerAddressesFeature; warning-level logging keeps test output short.
        var app = createApp(settings.Append("--urls=http://127.0.0.1:0").Append("--Logging:LogLevel:Default=Warning").ToArray());
        await app.StartAsync();
        var url = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        return (app, new HttpClient { BaseAddress = new Uri(url + "/") });
    }
}
