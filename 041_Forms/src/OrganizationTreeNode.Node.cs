using Fennorix.BusinessLayer.Messages.Organization;

/// <summary>
/// The tree node shows the organization node's name and hands it back through u().
/// </summary>
internal sealed partial class OrganizationTreeNode
{
    public OrganizationTreeNode(OrganizationNodeRequestResponse node)
        : base(node.Name)
    {
        m_TreeNode = node;
        Name = node.Id.ToString();
    }

    public OrganizationNodeRequestResponse u()
    {
        return m_TreeNode;
    }
}
