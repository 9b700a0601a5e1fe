using System;
using System.Web.Mvc;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// Binds a posted dashboard item (Dashboard/Save's Items) as the model its ItemType names, so that
    /// its view, chart or KPI is bound with it.
    /// </summary>
    public class DashboardItemModelBinder : DefaultModelBinder
    {
        private static readonly Type[] ItemModelTypes = { typeof(ViewDashboardItemModel), typeof(ChartDashboardItemModel), typeof(KpiDashboardItemModel) };

        protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
        {
            var itemType = bindingContext.ValueProvider.GetValue(bindingContext.ModelName + ".ItemType");
            if (itemType != null)
            {
                modelType = ItemModelTypes[(int)(DashboardItemType)itemType.ConvertTo(typeof(DashboardItemType))];
                bindingContext.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, modelType);
            }
            return Activator.CreateInstance(modelType);
        }
    }
}
