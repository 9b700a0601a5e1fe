/*
 * Name and value of one system parameter, read from a configuration file by DatabaseHelper.
 */
namespace Fennorix.Installers.Database.Common {
    public class DatabaseSystemParameter {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
