using System;
using System.Threading.Tasks;
using Fennorix.Common;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's package operations of the Backend API.
    /// </summary>
    public class PackageActions : FennorixActions
    {
        public PackageActions()
        {
        }

        public PackageActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Whether the user holds the operation on the package (a template version or any item of
        /// it); no package means the root package.
        /// </summary>
        public bool IsOperationAllowed(PackageOperation operation, Guid? packageId)
        {
            return SessionManager.Connector.Get<bool>("IsOperationAllowed", new { operation, packageId });
        }

        public Task<bool> IsOperationAllowedAsync(PackageOperation operation, Guid? packageId)
        {
            return SessionManager.Connector.GetAsync<bool>("IsOperationAllowed", new { operation, packageId });
        }

        /// <summary>
        /// A template datum as a form item: its data type and control.
        /// </summary>
        public async Task<SimpleInteractionItemModel> GetTemplateDataRenderInfo(Guid dataId)
        {
            var info = await SessionManager.Connector.GetAsync<DataRenderInfoMessage>("GetTemplateDataRenderInfo", new { dataId });
            var model = new SimpleInteractionItemModel { Name = dataId.ToString(), ConfigurationXml = info.ConfigurationXml };
            if (Enum.TryParse(info.DataType, out DomainDataType dataType))
                model.DataType = dataType;
            if (Enum.TryParse(info.DomainType, out ControlType controlType))
                model.ControlType = controlType;
            return model;
        }

        /// <summary>
        /// The domain data type a system column's values have.
        /// </summary>
        public DomainDataType GetDomainDataType(SystemColumnType columnType)
        {
            switch (columnType)
            {
                case SystemColumnType.Boolean:
                    return DomainDataType.Boolean;
                case SystemColumnType.Number:
                case SystemColumnType.Number64:
                case SystemColumnType.Percentage:
                    return DomainDataType.Integer;
                case SystemColumnType.Date:
                    return DomainDataType.Date;
                case SystemColumnType.DateTime:
                    return DomainDataType.DateTime;
                case SystemColumnType.Guid:
                    return DomainDataType.Guid;
                case SystemColumnType.File:
                    return DomainDataType.File;
                case SystemColumnType.FullText:
                case SystemColumnType.LargeText:
                case SystemColumnType.LargeTextAndDescription:
                    return DomainDataType.FullText;
                default:
                    return DomainDataType.String;
            }
        }
    }
}
