namespace Fennorix.Web.Services.Messages
{
    public class OrganizationNodeTreeMessage
    {
        public OrganizationNodeMessage Node { get; set; }
        public OrganizationNodeTreeMessage[] Children { get; set; }

        public OrganizationNodeTreeMessage()
        {
            Node = new OrganizationNodeMessage();
            Children = new OrganizationNodeTreeMessage[] { };
        }
    }
}
