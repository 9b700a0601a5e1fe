namespace Fennorix.Task.Angular.Site.Domain.Forms;

public interface ICustomFormManager
{
    /// <summary>
    /// Null for a null or empty id; otherwise the form read by that id.
    /// </summary>
    System.Threading.Tasks.Task<CustomForm?> GetCustomForm(Guid? customFormId);
}
