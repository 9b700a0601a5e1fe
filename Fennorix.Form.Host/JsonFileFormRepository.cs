using Fennorix.Form.Domain.Forms;
using Newtonsoft.Json;

namespace Fennorix.Form.Host;

/// <summary>
/// Keeps each form as one JSON file, named by its id, in the folder of the Forms:DataFolder setting
/// (relative to the current folder).
/// </summary>
public class JsonFileFormRepository : IFormRepository
{
    /// <summary>
    /// Static, so every instance in the process shares one lock over the folder.
    /// </summary>
    private static readonly object Sync = new();
    private readonly string _folder;

    public JsonFileFormRepository(IConfiguration configuration)
    {
        // A relative setting is resolved once, against the current folder at construction.
        _folder = Path.GetFullPath(configuration["Forms:DataFolder"] ?? "forms-data");
        Directory.CreateDirectory(_folder);
    }

    public EditableForm? Get(Guid id)
    {
        var path = PathOf(id);
        lock (Sync)
        {
            return File.Exists(path) ? JsonConvert.DeserializeObject<EditableForm>(File.ReadAllText(path)) : null;
        }
    }

    public List<EditableForm> GetByVersion(Guid tenantId, Guid templateVersionId)
    {
        lock (Sync)
        {
            // Reads every file in the folder, whatever its tenant or version, and then filters, so
            // the cost grows with all the forms stored.
            return Directory.GetFiles(_folder, "*.json")
                .Select(path => JsonConvert.DeserializeObject<EditableForm>(File.ReadAllText(path))!)
                .Where(form => form.TenantId == tenantId && form.TemplateVersionId == templateVersionId)
                .ToList();
        }
    }

    public void Save(EditableForm form)
    {
        lock (Sync)
        {
            File.WriteAllText(PathOf(form.Id), JsonConvert.SerializeObject(form));
        }
    }

    public void Delete(Guid id)
    {
        lock (Sync)
        {
            // Deleting a file that does not exist does nothing.
            File.Delete(PathOf(id));
        }
    }

    private string PathOf(Guid id) => Path.Combine(_folder, id.ToString("D") + ".json");
}
