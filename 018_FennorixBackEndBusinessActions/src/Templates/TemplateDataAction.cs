using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The data items a package declares, those of the packages above it, and one item by id.
    /// </summary>
    public class TemplateDataAction : BaseActionWithSession
    {
        public TemplateDataAction(Guid actionId)
            : base(actionId)
        {
        }

        public TemplateDataMessage GetTemplateDataByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToDataMessage(DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetData(packageId, context));
            }
        }

        /// <summary>
        /// The data of the package and of every package above it, the package's own first.
        /// </summary>
        public TemplateDataMessage GetInheritedTemplateDataByPackageId(Guid packageId)
        {
            var packages = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                return PackageAction.ToDataMessage(packages.GetPackageParents(packageId, context).SelectMany(id => packages.GetData(id, context)));
            }
        }

        public DataMessage GetTemplateDatumById(Guid dataId)
        {
            TemplateData data = this.GetDatum(dataId);
            var message = new DataMessage { DataId = data.Id, Name = data.Name };
            if (data.DefaultValue != null)
                message.AddValue(data.DefaultValue);
            return message;
        }

        /// <summary>
        /// What a form needs to show the item: its domain's render info, looked up from the item's package.
        /// </summary>
        public DataRenderInfoMessage GetTemplateDataRenderInfoById(Guid dataId)
        {
            using (var context = new DataAccessContext())
            {
                object packageId = DataAccessHelper.ExecuteScalar("SELECT package_id FROM template_data WHERE tenant_id = @tenant AND id = @id", context,
                    DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", dataId));
                return new DataDomainAction(ActionGuid).GetDataDomainRenderInfoById(this.GetDatum(dataId).DomainId, (Guid)packageId);
            }
        }

        /// <summary>
        /// The text to show for a value of the item: its data source's description of the value, or
        /// the value itself when its domain has no data source.
        /// </summary>
        public string GetTemplateDataItemDescription(TemplateDataItemDescriptionRequest req)
        {
            var domain = new DataDomain(this.GetDatum(req.DataId).DomainId);
            DataAdapterFactory.Instance.GetDataDomainDataAdapter(TenantId).Fill(domain);
            if (string.IsNullOrEmpty(domain.DataSourceType) || domain.DataSourceType == Qframework.Common.DataSourceType.None.ToString())
                return req.Value;
            var request = new Qframework.BusinessLayer.Messages.DataSource.DataSourceItemDescriptionRequest { DomainId = domain.Id, Value = req.Value };
            return new DataSource.DataSourceAction(ActionGuid).GetDataSourceItemDescription(request);
        }

        private TemplateData GetDatum(Guid dataId)
        {
            var data = new TemplateData(dataId);
            DataAdapterFactory.Instance.GetTemplateDataDataAdapter(TenantId).Fill(data);
            return data;
        }
    }
}
