using Microsoft.Extensions.Configuration;
using Qframework.Modularity;

namespace Fennorix.Form.ApplicationContracts;

/// <summary>
/// Module of the form application contracts. It passes the configuration on to QModule.
/// </summary>
public class FennorixFormApplicationContractsModule(IConfiguration configuration) : QModule(configuration)
{
}
