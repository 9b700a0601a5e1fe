using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.Shared.Mvc.Site.Models.Repository;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
    /// <summary>
    /// The request's repository (its package and the log of the panel updates it answers) and the
    /// data source the panels' editor posted.
    /// </summary>
    public partial class TemplatesController
    {
        private RepositoryData repository;

        private Guid? GetPackageId()
        {
            return this.Get<Guid?>("packageId");
        }

        private RepositoryData RepositoryData()
        {
            return repository ?? (repository = new RepositoryData { PackageId = GetPackageId() });
        }

        /// <summary>
        /// The request's last log entry; the first call opens one.
        /// </summary>
        private RepositoryLog LastLog()
        {
            var logs = RepositoryData().Logs;
            if (logs.Count == 0)
                logs.Add(new RepositoryLog());
            return logs.Last();
        }

        private ActionResult PartialViewResult(object model)
        {
            return PartialView(PANEL_VIEW_PATH, model);
        }

        /// <summary>
        /// Whether the editor posted a changed data source for the item under <paramref name="key"/>.
        /// </summary>
        private bool IsDataSourceFormContentModified(string key)
        {
            return !String.IsNullOrEmpty(key) && key == this.Get<string>("dataSourceModifiedKey");
        }

        private Guid? GetDataSourcePackageId()
        {
            return this.Get<Guid?>("dataSourcePackageId") ?? GetPackageId();
        }

        private Task<DataSourceEditorContent> GetDataSourceContentFromEditor()
        {
            return Task.FromResult(new DataSourceEditorContent
            {
                DataSourceContent = this.Get<string>("dataSourceContent"),
                DataSourceContentKey = this.Get<string>("dataSourceContentKey"),
                DataSourceContentType = this.Get<string>("dataSourceContentType")
            });
        }

        private List<TemplateIntegrationOperationParameterModel> GetIntegrationOperationParameters()
        {
            return this.GetList<TemplateIntegrationOperationParameterModel>("operationParameters");
        }
    }
}
