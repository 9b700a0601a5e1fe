using System.Net.Http.Json;
using Fennorix.Task.Angular.Site.Domain.Exceptions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Fennorix.Task.Angular.Site.Domain.Forms;

/// <summary>
/// Reads a designer form from the form application (Endpoints:FennorixForm:Url, GET api/Form/GetForm?id=),
/// in the session's tenant. No form id, no form.
/// </summary>
public class CustomFormManager(IConfiguration configuration) : FennorixTaskAngularSiteDomainServiceBase, ICustomFormManager
{
    public async System.Threading.Tasks.Task<CustomForm?> GetCustomForm(Guid? customFormId)
    {
        // A null or empty id returns null without calling the form application.
        if (customFormId is null || customFormId == Guid.Empty)
        {
            return null;
        }

        // GetRequiredSection throws when the URL setting is missing; the client is built per call
        // and disposed at the end.
        using var client = new HttpClient { BaseAddress = new Uri(configuration.GetRequiredSection("Endpoints:FennorixForm:Url").Value!) };
        // The tenant travels in the TenantId header, taken from the session.
        client.DefaultRequestHeaders.Add("TenantId", Session.TenantId.ToString());
        try
        {
            return await client.GetFromJsonAsync<CustomForm>($"api/Form/GetForm?id={customFormId}");
        }
        catch (HttpRequestException ex)
        {
            Logger.LogError(ex, Localize("UnexpectedErrorLoadingCustomForm"));
            // Only HTTP failures are logged and wrapped; a JSON body that cannot be read throws
            // unwrapped, and a JSON null returns null.
            throw new QformException(Localize("UnexpectedErrorLoadingCustomForm"), ex);
        }
    }
}
