namespace Fennorix.BusinessLayer.Models
{
    /// <summary>
    /// Names shared by the JSON models: <see cref="TYPE"/> is the member that says which model a JSON
    /// object holds.
    /// </summary>
    public class EntityModel
    {
        /// <summary>
        /// The name of the type member in a model's JSON.
        /// </summary>
        public const string TYPE = "Type";
    }
}
