/*
 * Enumerates three authentication choices: user name and password, Windows identity, or none.
 */
namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    public enum AuthenticationMechanism
    {
        UserNamePassword,
        WindowsIdentity,
        None
    }
}
