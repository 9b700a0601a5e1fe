using System.Reflection;
using Autofac;
using Microsoft.Extensions.Configuration;

namespace Qframework.Modularity;

/// <summary>
/// An Autofac module built with the application's configuration. Its Load registers the types of the
/// module's assembly that the module's RegisteringConvention names, as their interfaces.
/// </summary>
public abstract class QModule : Autofac.Module
{
    protected QModule(IConfiguration configuration)
    {
        Configuration = configuration;
    }

    public IConfiguration Configuration { get; }

    protected override void Load(ContainerBuilder builder)
    {
        foreach (var convention in GetType().GetCustomAttributes<RegisteringConventionAttribute>())
        {
            builder.RegisterAssemblyTypes(GetType().Assembly)
                .Where(type => type.IsClass && !type.IsAbstract && type.Name.EndsWith(convention.Suffix, StringComparison.Ordinal))
                .AsImplementedInterfaces();
        }
    }
}
