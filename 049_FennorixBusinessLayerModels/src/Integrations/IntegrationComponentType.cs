namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// The kinds of integration components: those integration operations call, and articles.
    /// </summary>
    public enum IntegrationComponentType
    {
        Operation,
        Article
    }
}
