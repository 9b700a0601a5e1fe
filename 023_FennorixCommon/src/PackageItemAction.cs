/*
 * Actions on a package item; Create is the default 0.
 */
namespace Fennorix.Common;

public enum PackageItemAction
{
    Create,
    Update,
    Delete
}
