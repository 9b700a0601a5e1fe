using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateRoleDataAdapters
{
    public partial class TemplateRoleDataAdapter
    {
        /// <summary>
        /// Fills the role with its members and restrictions, which Fill reads with it.
        /// </summary>
        public void FillAll(TemplateRole role, DataAccessContext context)
        {
            Fill(role, context);
        }
    }
}
