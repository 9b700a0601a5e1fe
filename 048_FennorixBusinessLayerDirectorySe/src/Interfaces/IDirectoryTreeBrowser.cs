/*
 * Declares browsing of a directory tree by path strings. A caller can start from GetBasePath, walk
 * organizational units with GetOUChildren, and collect users from an OU, optionally recursively,
 * or from a group. IsGroup tells which kind a path names.
 */
using System.Collections.Generic;

using Fennorix.Export.Messages.Organization;

namespace Fennorix.BusinessLayer.DirectoryServices.Interfaces
{
    public interface IDirectoryTreeBrowser
    {
        string GetBasePath();

        List<ILdapItem> GetOUChildren(string ouPath, bool includeGroups);

        List<UserMessage> GetOUUsers(string ouPath, bool searchRecursive, bool retrieveOnlyMailUsers);

        List<UserMessage> GetGroupUsers(string path, bool retrieveOnlyMailUsers);

        List<UserMessage> GetUsers(string path, bool retrieveOnlyMailUsers);

        UserMessage GetUser(string path);

        bool IsGroup(string path);
    }
}
