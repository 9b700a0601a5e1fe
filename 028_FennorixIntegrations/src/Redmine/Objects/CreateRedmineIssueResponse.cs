/*
 * Reply shape for issue creation; only the new issue's id is read from it.
 */
namespace Fennorix.Integrations.Redmine.Objects
{
    public class CreateRedmineIssueResponse
    {
        public RedmineIssueWithId Issue { get; set; }
    }

    public class RedmineIssueWithId
    {
        public int Id { get; set; }
    }
}
