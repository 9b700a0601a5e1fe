/*
 * Registers LocalizationService in Autofac under each interface it implements, then runs the base
 * module's loading.
 */
using Autofac;
using Microsoft.Extensions.Configuration;
using Qframework.Modularity;
using Fennorix.Task.Angular.Site.Domain.Localization;

namespace Fennorix.Task.Angular.Site.Domain;

[RegisteringConvention("Manager")]
public class FennorixTaskAngularSiteDomainModule(IConfiguration configuration) : QModule(configuration)
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<LocalizationService>()
            .AsImplementedInterfaces();

        // Autofac resolves the last registration for a service, so any base registrations made
        // here come after LocalizationService's.
        base.Load(builder);
    }
}
