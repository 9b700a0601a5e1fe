using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.Shared.Mvc.Site.Models.Repository;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	public abstract partial class BPMPanel
	{
		/// <summary>
		/// The package whose data sources the panel's data source editor offers.
		/// </summary>
		public Guid? DataSourcePackageId { get; private set; }

		/// <summary>
		/// Where the data source editor loads a data source type's properties.
		/// </summary>
		public string DataSourcePropertiesUrl { get; private set; }

		public virtual Task SetDataSourceModel(RepositoryData repository)
		{
			DataSourcePackageId = repository.PackageId;
			return Task.FromResult(0);
		}

		public void SetDataSourceActionUrls(UrlHelper url)
		{
			DataSourcePropertiesUrl = url.Action("GetDataSourceTypeProperties", "ComponentIntegration");
		}
	}
}
