/*
 * Declares the application-contracts module as a QModule subclass, and its only behavior is its
 * constructor passing the configuration it receives to the QModule base. It adds no fields,
 * overrides or setup of its own, so any registration or startup work tied to this module comes
 * from the QModule base.
 */
using Microsoft.Extensions.Configuration;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;
using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain;
using Fennorix.Task.Angular.Site.ApplicationContracts.DataDomain.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Flows.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Localization;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Roles.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Session;
using Fennorix.Task.Angular.Site.ApplicationContracts.Session.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;
using Fennorix.Task.Angular.Site.ApplicationContracts.Steps.OutputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.InputDtos;
using Fennorix.Task.Angular.Site.ApplicationContracts.Tasks.OutputDtos;
using Fennorix.Task.Angular.Site.Domain.Data;
using Fennorix.Task.Angular.Site.Domain.Roles;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using Qframework.Modularity;

namespace Fennorix.Task.Angular.Site.ApplicationContracts;

public class FennorixTaskAngularSiteApplicationContractsModule : QModule
{
    /// <summary>
    /// The IConfiguration given here goes to the base constructor unchanged, and the body adds
    /// nothing. Any new setup placed in this body runs after the base constructor has already
    /// received the configuration.
    /// </summary>
    public FennorixTaskAngularSiteApplicationContractsModule(IConfiguration configuration) : base(configuration)
    {
    }
}
