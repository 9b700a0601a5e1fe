/*
 * License item kinds; with no explicit values, Users is the default 0.
 */
namespace Fennorix.Common;

public enum LicenseItem
{
    Users,
    Storage,
    Points,
    ActiveFlows,
    FlowOnlineAvailable,
    EmailTasks
}
