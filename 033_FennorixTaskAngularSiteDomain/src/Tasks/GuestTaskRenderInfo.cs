/*
 * Task render info plus a required token and email, both set at creation.
 */
namespace Fennorix.Task.Angular.Site.Domain.Tasks;
public class GuestTaskRenderInfo: TaskRenderInfo
{
    public required string Token{ get; set; }
    public required string Email{ get; set; }
}
