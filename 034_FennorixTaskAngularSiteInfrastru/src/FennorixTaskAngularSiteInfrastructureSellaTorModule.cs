using Autofac;
using Fennorix.Task.Angular.Site.Domain;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Attachments;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.DataDomains;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Flows;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Roles;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Session;
using Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Tasks;
using Qframework.Modularity;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor;

[DependsOn(typeof(FennorixTaskAngularSiteDomainModule))]
public class FennorixTaskAngularSiteInfrastructureSellaTorModule : QModule
{
    public FennorixTaskAngularSiteInfrastructureSellaTorModule(
        Microsoft.Extensions.Configuration.IConfiguration configuration) : base(configuration)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        var isFennorixBackendEnabled = bool.TryParse(Configuration.GetSection("Endpoints:FennorixBackend:Enabled").Value, out var enabled) && enabled;
        if (isFennorixBackendEnabled)
        {
            // AsImplementedInterfaces means consumers resolve these repositories by their
            // interfaces, not by their concrete types.
            builder.RegisterType<FlowAttachmentsRepository>().AsImplementedInterfaces();
            builder.RegisterType<DataDomainRepository>().AsImplementedInterfaces();
            builder.RegisterType<FlowTaskRepository>().AsImplementedInterfaces();
            builder.RegisterType<RoleRepository>().AsImplementedInterfaces();
            builder.RegisterType<FlowRepository>().AsImplementedInterfaces();
            builder.RegisterType<CurrentUserRepository>().AsImplementedInterfaces();
        }
        else
        {
            // In this branch the module registers implementations only for the flow-task and role
            // interfaces; it registers no attachment, data-domain, flow or current-user
            // repository.
            builder.RegisterType<MockFlowTaskRepository>().AsImplementedInterfaces();
            builder.RegisterType<MockRoleRepository>().AsImplementedInterfaces();
        }
    }
}
