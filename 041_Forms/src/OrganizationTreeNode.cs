/*
 * A WinForms tree node that carries one organization node response.
 */
using System.Windows.Forms;
using Qframework.Common;
using Fennorix.BusinessLayer.Messages.Organization;

internal sealed partial class OrganizationTreeNode : TreeNode
{
   private OrganizationNodeRequestResponse m_TreeNode;
}
