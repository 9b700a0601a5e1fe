/*
 * Base for Google commands: it stores the connection attributes given at construction and hands
 * them back unchanged to handlers and the validator.
 */
namespace Fennorix.Integrations.Google
{
    public abstract class GoogleCommand : IGoogleCommand
    {
        public ConnectionAttributes ConnectionAttributes;
        public GoogleCommand(ConnectionAttributes connectionAttributes)
        {
            ConnectionAttributes = connectionAttributes;
        }

        public ConnectionAttributes GetConnectionAttributes()
        {
            return ConnectionAttributes;
        }
    }
}
