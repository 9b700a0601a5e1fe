using System.Reflection;
using Autofac;
using Microsoft.Extensions.Configuration;

namespace Qframework.Modularity;

/// <summary>
/// Registers a module after the modules it depends on, each module once, all built with the same
/// configuration.
/// </summary>
public static class QModuleContainerBuilderExtensions
{
    public static ContainerBuilder RegisterQModules(this ContainerBuilder builder, IConfiguration configuration, params Type[] moduleTypes)
    {
        var loaded = new HashSet<Type>();
        foreach (var moduleType in moduleTypes)
        {
            RegisterQModule(builder, moduleType, configuration, loaded);
        }
        return builder;
    }

    private static void RegisterQModule(ContainerBuilder builder, Type moduleType, IConfiguration configuration, HashSet<Type> loaded)
    {
        // Each type is taken once. A repeat returns here, including one reached through a
        // dependency cycle, so a cycle ends instead of recursing.
        if (!loaded.Add(moduleType))
        {
            return;
        }

        foreach (var dependsOn in moduleType.GetCustomAttributes<DependsOnAttribute>())
        {
            foreach (var dependency in dependsOn.DependedModuleTypes)
            {
                RegisterQModule(builder, dependency, configuration, loaded);
            }
        }

        // The type must derive from QModule and have a constructor taking the configuration, or
        // Activator or the cast throws.
        builder.RegisterModule((QModule)Activator.CreateInstance(moduleType, configuration)!);
    }
}
