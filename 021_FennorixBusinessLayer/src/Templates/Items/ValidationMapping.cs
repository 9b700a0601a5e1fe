namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A validation a form runs, by its name.
    /// </summary>
    public class ValidationMapping
    {
        public ValidationMapping(string validation)
        {
            Validation = validation;
        }

        public string Validation { get; set; }
    }
}
