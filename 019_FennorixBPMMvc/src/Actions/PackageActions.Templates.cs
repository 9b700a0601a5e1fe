using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.Request;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Actions
{
    public partial class PackageActions
    {
        /// <summary>
        /// The working copy of the first package the template panels name: the package, else the item
        /// inside it, else the item inside that.
        /// </summary>
        public async Task<PackageBaseModel> GetPackageTempModel(Guid? packageId, Guid? itemId, Guid? subItemId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var model = await GetPackageTempModel(new SimplePackageRequest { Id = (packageId ?? itemId ?? subItemId).GetValueOrDefault() }, cancellationToken);
            // The event handlers, validations and worklets are the package's stored items, which its working copy does not hold.
            var items = new { packageId = model.Id, templateId = Guid.Empty, versionId = Guid.Empty };
            model.EventHandlers = await SessionManager.Connector.GetAsync<List<TemplateEventHandlerModel>>("GetPackageTemplateEventHandlers", items);
            model.Validations = await SessionManager.Connector.GetAsync<List<TemplateValidationModel>>("GetPackageTemplateValidations", items);
            model.Worklets = await SessionManager.Connector.GetAsync<List<TemplateWorkletModel>>("GetPackageTemplateWorklets", items);
            return model;
        }
    }
}
