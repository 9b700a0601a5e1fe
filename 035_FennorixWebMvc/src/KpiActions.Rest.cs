using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Web.Mvc
{
    public partial class KpiActions
    {
        /// <summary>
        /// Reads the package KPI with its permissions by id alone. This overload has no personal
        /// variant, unlike the one taking isPersonal.
        /// </summary>
        public Task<TemplateKpiMessage> GetPackageKpiWithPermissions(Guid kpiId)
        {
            return SessionManager.Connector.GetAsync<TemplateKpiMessage>("GetTemplateKpiWithPermissions", new { kpiId });
        }
    }
}
