using Autofac;
using Autofac.Extensions.DependencyInjection;
using Fennorix.Task.Angular.Site.Application;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Microsoft.AspNetCore.Diagnostics;
using Newtonsoft.Json;
using Qframework.Modularity;
using Qframework.WebCore.AppServices;
using Qframework.WebCore.Authentication.Sessions;

namespace Fennorix.Task.Angular.Site.Host;

/// <summary>
/// The task site: loads the application and infrastructure modules (with the domain and contracts
/// modules they depend on) into Autofac and serves every app service over HTTP. Settings come from
/// tasksite.settings.json beside the program, then the command line.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        CreateApp(args).Run();
    }

    public static WebApplication CreateApp(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "tasksite.settings.json"), optional: true);
        builder.Configuration.AddCommandLine(args);

        builder.Services.AddHttpContextAccessor();
        builder.Services.AddAutoMapper(_ => { }, typeof(FennorixTaskAngularSiteApplicationModule).Assembly);
        builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
        builder.Host.ConfigureContainer<ContainerBuilder>(container =>
        {
            container.RegisterQModules(builder.Configuration,
                typeof(FennorixTaskAngularSiteApplicationModule),
                typeof(FennorixTaskAngularSiteInfrastructureSellaTorModule));
            container.RegisterType<TimeZoneService>().As<ITimeZoneService>().SingleInstance();
            container.RegisterType<QSession>().As<IQSession>().InstancePerLifetimeScope();
        });

        var app = builder.Build();
        // A domain failure answers 400 with its message, as the client reads an ExceptionResponse.
        app.UseExceptionHandler(error => error.Run(async context =>
        {
            var exception = context.Features.Get<IExceptionHandlerFeature>()?.Error;
            context.Response.StatusCode = exception is QformException ? StatusCodes.Status400BadRequest : StatusCodes.Status500InternalServerError;
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonConvert.SerializeObject(new ExceptionResponse { Message = exception?.Message }));
        }));
        app.MapAppServices(typeof(Fennorix.Task.Angular.Site.ApplicationContracts.FennorixTaskAngularSiteApplicationContractsModule).Assembly);
        return app;
    }
}
