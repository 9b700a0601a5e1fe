/*
 * Declares a directory contract: one member checks a user name and password and hands back a local
 * logon string, and another reports whether a user name exists.
 */
using Fennorix.Export.Messages.Organization;

namespace Fennorix.BusinessLayer.DirectoryServices.Interfaces
{
    public interface IDirectoryService
    {
        bool LogOnUser(string userName, string password, out string localLogon);
        bool ExistsUser(string userName);
    }
}
