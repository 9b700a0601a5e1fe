using System;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Web.Services.Messages;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Web.Services.CommonFunctions
{
    /// <summary>
    /// The rows of a list view: its list, read with the view's columns, sort and filters.
    /// </summary>
    public static class PackageViewFunctions
    {
        /// <summary>
        /// A personal view is read among the caller's own views.
        /// </summary>
        public static PackageViewDataResponse GetPackageViewWithData(PackageViewDataRequest request, bool personalView)
        {
            var view = personalView ? PackageInfo.GetMyTemplateView(request.ViewId) : PackageInfo.GetTemplateView(request.ViewId);
            var listRequest = new PackageListRequest
            {
                PackageId = request.PackageId != Guid.Empty ? request.PackageId : view.PackageId,
                PageSize = request.PageSize > 0 ? request.PageSize : view.PageSize,
                PageToRetrieve = Math.Max(request.PageNumber, 1),
                Recursive = view.PerformRecursiveQuery
            };
            listRequest.ColumnsToRetrieve.AddRange(view.Columns ?? Enumerable.Empty<ColumnAppearance>());
            listRequest.SortConditions.AddRange(view.SortConditions ?? Enumerable.Empty<SortCondition>());
            listRequest.Filters.AddRange(view.FilterConditions ?? Enumerable.Empty<FilterCondition>());
            var response = PackageInfo.GetPackageList(view.ListType, listRequest);
            return new PackageViewDataResponse(response.ListData, response.RecordsCount);
        }
    }
}
