/*
 * A user's id, required name and time zone, and an AuthorizedTools map that starts empty and holds
 * one string per tool key.
 */
using System.Collections.Generic;

namespace Fennorix.Task.Angular.Site.Domain.Session;

public class CurrentUser
{
    public Guid UserId { get; set; }
    public required string UserName { get; set; }
    public Dictionary<FennorixWebTool, string> AuthorizedTools { get; set; } = [];
    public required string TimeZone { get; set; }
}
