namespace Fennorix.DataLayer.Templates.TemplateStageToDataAdapters
{
    /// <summary>
    /// The adapter of a template's stage transitions, as IDataAdapterFactory names it; nothing asks it for more.
    /// </summary>
    public interface ITemplateStageToDataAdapter
    {
    }
}
