/*
 * Declares the application module, which depends on the domain and application-contracts modules
 * and carries the "AppService" registering convention. Its constructor only passes the
 * configuration on to the base.
 */
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.ApplicationContracts;
using Fennorix.Task.Angular.Site.Domain;
using Qframework.Modularity;

namespace Fennorix.Task.Angular.Site.Application;

[DependsOn(
    typeof(FennorixTaskAngularSiteDomainModule),
    typeof(FennorixTaskAngularSiteApplicationContractsModule)
    )]
[RegisteringConvention("AppService")]
public class FennorixTaskAngularSiteApplicationModule : QModule
{
    public FennorixTaskAngularSiteApplicationModule(IConfiguration configuration)
        : base(configuration)
    {
    }
}
