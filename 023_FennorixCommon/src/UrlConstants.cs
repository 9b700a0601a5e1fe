/*
 * Route fragments for flow start, guest action and email-response pages. The Angular-suffixed
 * values are single path segments, while the others are controller/action paths.
 */
namespace Fennorix.Common;

public static class UrlConstants
{
    public const string StartFlow = "Flow/Start";

    public const string GuestAction = "Flow/DisplayActionAsGuest";

    public const string StartFlowTaskAngular = "start";

    public const string RespondEmail = "Flow/RespondEmailTask";

    public const string GuestRespondEmail = "Flow/GuestRespondEmailTask";

    public const string StartFlowAsGuestTaskAngular = "startAsGuest";
    public const string DisplayTaskTaskAngular = "displayTask";
    public const string DisplayTaskAsGuestTaskAngular = "displayTaskAsGuest";
}
