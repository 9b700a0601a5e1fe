/*
 * Declares the application module, which depends on the domain and contracts modules and uses an
 * "AppService" registering convention.
 */
using Microsoft.Extensions.Configuration;
using Fennorix.Form.ApplicationContracts;
using Fennorix.Form.Domain;
using Qframework.Modularity;

namespace Fennorix.Form.Application;

[DependsOn(typeof(FennorixFormDomainModule), typeof(FennorixFormApplicationContractsModule))]
[RegisteringConvention("AppService")]
public class FennorixFormApplicationModule(IConfiguration configuration) : QModule(configuration)
{
}
