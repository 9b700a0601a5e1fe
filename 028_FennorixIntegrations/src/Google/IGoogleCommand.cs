/*
 * Lets a Google command expose the connection attributes it carries.
 */
namespace Fennorix.Integrations.Google
{
    public interface IGoogleCommand
    {
        ConnectionAttributes GetConnectionAttributes();
    }
}
