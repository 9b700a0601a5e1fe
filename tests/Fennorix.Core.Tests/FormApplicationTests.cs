using System.Net;
using System.Net.Http.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Core.Tests;

public class FormApplicationTests : IAsyncLifetime
{
    /// <summary>
    /// xUnit creates a new instance per test, so _versionId and _dataFolder differ per test while
    /// TenantId is shared by the whole class.
    /// </summary>
    private static readonly Guid TenantId = Guid.NewGuid();
    private readonly Guid _versionId = Guid.NewGuid();
    /// <summary>
    /// A fresh folder per test keeps forms from other tests or earlier runs out of reach.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "fennorix-forms-" + Guid.NewGuid());
    private Microsoft.AspNetCore.Builder.WebApplication _app = null!;
    private HttpClient _client = null!;

    public async System.Threading.Tasks.Task InitializeAsync()
    {
        (_app, _client) = await Hosts.Start(Fennorix.Form.Host.Program.CreateApp, $"--Forms:DataFolder={_dataFolder}");
    }

    public async System.Threading.Tasks.Task DisposeAsync()
    {
        await _app.DisposeAsync();
        // The folder exists only if the app wrote to it, and it is deleted with its contents.
        if (Directory.Exists(_dataFolder))
            Directory.Delete(_dataFolder, true);
    }

    private async System.Threading.Tasks.Task<Guid> CreateForm(string name)
    {
        var created = await _client.PostAsJsonAsync("api/Form/CreateForm", new { TemplateVersionId = _versionId, TenantId, Name = name });
        created.EnsureSuccessStatusCode();
        return (Guid)JObject.Parse(await created.Content.ReadAsStringAsync())["ObjectId"]!;
    }

    [Fact]
    public async System.Threading.Tasks.Task A_created_form_is_read_back()
    {
        var formId = await CreateForm("Purchase request");

        var form = JObject.Parse(await _client.GetStringAsync($"api/Form/GetForm?id={formId}"));
        Assert.Equal("Purchase request", (string?)form["Name"]);
        Assert.Equal(_versionId, (Guid)form["TemplateVersionId"]!);
        // A new form's content is the JSON string "{}", which is why the answer carries quotes.
        Assert.Equal("\"{}\"", await _client.GetStringAsync($"api/Form/GetFormContent?id={formId}"));
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"api/Form/GetForm?id={Guid.NewGuid()}")).StatusCode);
    }

    [Fact]
    public async System.Threading.Tasks.Task Check_in_names_the_data_no_form_holds_and_undoing_a_check_out_goes_back_to_it()
    {
        var stepId = Guid.NewGuid();
        var heldDataId = Guid.NewGuid();
        var missingDataId = Guid.NewGuid();
        var formId = await CreateForm("Approval");
        var saved = await _client.PostAsJsonAsync("api/Form/SaveForm", new
        {
            Id = formId, TenantId, TemplateVersionId = _versionId, Name = "Approval", Content = new { title = "v1" },
            Steps = new[] { new { StepId = stepId, Data = new[] { new { DataId = heldDataId, Scope = "Editable" } } } }
        });
        saved.EnsureSuccessStatusCode();

        // heldDataId is on the saved step and missingDataId is on none, so check-in must name only
        // the missing one.
        var checkIn = await _client.PostAsJsonAsync($"api/Form/CheckIn?tenantId={TenantId}&versionId={_versionId}",
            new[] { new { Id = stepId, RequiredDataIds = new[] { heldDataId, missingDataId } } });
        var missing = JArray.Parse(await checkIn.Content.ReadAsStringAsync());
        Assert.Equal(missingDataId, (Guid)Assert.Single(missing)["ElementId"]!);

        // After the check-in: a form edited and a form added, then the check-out undone.
        await _client.PostAsJsonAsync("api/Form/SaveForm", new { Id = formId, TenantId, TemplateVersionId = _versionId, Name = "Approval", Content = new { title = "v2" } });
        var addedId = await CreateForm("Added later");
        (await _client.PostAsync($"api/Form/UndoCheckOut?tenantId={TenantId}&versionId={_versionId}", null)).EnsureSuccessStatusCode();

        // Content comes back as a JSON string. JToken.Parse yields that string, and ToString gives
        // the inner JSON, which is then parsed.
        Assert.Equal("v1", (string?)JObject.Parse(JToken.Parse(await _client.GetStringAsync($"api/Form/GetFormContent?id={formId}")).ToString())["title"]);
        // A form created after the check-in must be gone once the check-out is undone.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"api/Form/GetForm?id={addedId}")).StatusCode);
    }
}
