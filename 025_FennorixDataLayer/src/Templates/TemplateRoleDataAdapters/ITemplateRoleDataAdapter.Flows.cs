using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateRoleDataAdapters
{
	public partial interface ITemplateRoleDataAdapter
	{
		/// <summary>
		/// Fills the role in a context of its own.
		/// </summary>
		void Fill(TemplateRole role);

		/// <summary>
		/// Fills the role with its members and restrictions.
		/// </summary>
		void FillAll(TemplateRole role, DataAccessContext context);
	}
}
