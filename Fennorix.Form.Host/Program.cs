using Autofac;
using Autofac.Extensions.DependencyInjection;
using Fennorix.Form.Application;
using Fennorix.Form.Domain.Forms;
using Microsoft.AspNetCore.Diagnostics;
using Newtonsoft.Json;
using Qframework.Modularity;
using Qframework.WebCore.AppServices;

namespace Fennorix.Form.Host;

/// <summary>
/// The form application, the form-designer service the package designer and the task site call:
/// loads the application module (with the domain and contracts modules) into Autofac and serves
/// its app services at api/{Service}/{Method}. Settings come from formapp.settings.json beside the
/// program, then the command line.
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
        builder.Configuration.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "formapp.settings.json"), optional: true);
        builder.Configuration.AddCommandLine(args);

        builder.Services.AddAutoMapper(_ => { }, typeof(FennorixFormApplicationModule).Assembly);
        builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
        builder.Host.ConfigureContainer<ContainerBuilder>(container =>
        {
            container.RegisterQModules(builder.Configuration, typeof(FennorixFormApplicationModule));
            container.RegisterType<JsonFileFormRepository>().As<IFormRepository>().SingleInstance();
        });

        var app = builder.Build();
        // An unknown form answers 404; the message goes back as the task site reads errors.
        app.UseExceptionHandler(error => error.Run(async context =>
        {
            var exception = context.Features.Get<IExceptionHandlerFeature>()?.Error;
            context.Response.StatusCode = exception is KeyNotFoundException ? StatusCodes.Status404NotFound : StatusCodes.Status500InternalServerError;
            context.Response.ContentType = "application/json; charset=utf-8";
            await context.Response.WriteAsync(JsonConvert.SerializeObject(new { exception?.Message }));
        }));
        app.MapAppServices(typeof(Fennorix.Form.ApplicationContracts.FennorixFormApplicationContractsModule).Assembly);
        return app;
    }
}
