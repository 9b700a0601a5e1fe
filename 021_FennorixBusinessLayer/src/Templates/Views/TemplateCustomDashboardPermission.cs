/*
 * Extends the package item permission with a DashboardOperation. Each entry pairs the inherited
 * permission data with one dashboard operation.
 */
using System.Security.Permissions;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Views
{
	public class TemplateCustomDashboardPermission : PackageItemPermission
	{
		#region Private Fields

		private DashboardOperation operation;

		#endregion

		#region Public Properties

		public DashboardOperation Operation
		{
			get { return this.operation; }
			set { this.operation = value; }
		}

		#endregion
	}
}
