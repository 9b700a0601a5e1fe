using Autofac;
using Microsoft.Extensions.Configuration;
using Qframework.Modularity;
using Fennorix.Form.Domain.Localization;

namespace Fennorix.Form.Domain;

/// <summary>
/// Registers the domain managers by convention and the localization service.
/// </summary>
[RegisteringConvention("Manager")]
public class FennorixFormDomainModule(IConfiguration configuration) : QModule(configuration)
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<LocalizationService>().AsImplementedInterfaces();
        base.Load(builder);
    }
}
