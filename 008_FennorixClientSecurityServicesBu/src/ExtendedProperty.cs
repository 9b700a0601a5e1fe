/*
 * Holds one string key and one string value, with no checks on either.
 */
namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    public class ExtendedProperty
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
