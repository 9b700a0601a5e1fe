using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Web.Mvc;
using Fennorix.Web.ServicesAPI.Messages;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.Web.ServicesAPI.CommonFunctions
{
    /// <summary>
    /// The rows of a list view: its list, read with the view's columns, sort and filters, and the
    /// caller's values of the view's parameters.
    /// </summary>
    public static class PackageViewFunctions
    {
        /// <summary>
        /// A personal view is read among the caller's own views.
        /// </summary>
        public static async Task<PackageViewDataResponse> GetPackageViewWithData(PackageViewDataRequest request, bool personalView, PackageActions packageActions, ViewActions viewActions)
        {
            // personalView makes the view be looked up among the caller's own views.
            var view = await viewActions.GetPackageView(request.ViewId, personalView);
            // Request values win over the view's. An empty package id or a page size of zero or
            // less takes the view's value, and pages below 1 become 1, so page 0 reads page 1.
            var listRequest = new PackageListRequest
            {
                PackageId = request.PackageId != Guid.Empty ? request.PackageId : view.PackageId,
                PageSize = request.PageSize > 0 ? request.PageSize : view.PageSize,
                PageToRetrieve = Math.Max(request.PageNumber, 1),
                Recursive = view.PerformRecursiveQuery
            };
            // A null list on the view adds nothing.
            listRequest.ColumnsToRetrieve.AddRange(view.Columns ?? Enumerable.Empty<ColumnAppearance>());
            listRequest.SortConditions.AddRange(view.SortConditions ?? Enumerable.Empty<SortCondition>());
            listRequest.Filters.AddRange(view.FilterConditions ?? Enumerable.Empty<FilterCondition>());
            // A value is matched by id when it has one, otherwise by name. A value that matches no
            // parameter of the view is dropped.
            foreach (var value in request.ParameterValues ?? new ParameterValue[0])
            {
                var parameter = (view.ParameterConditions ?? new List<ParameterCondition>())
                    .Find(p => value.ParameterId != Guid.Empty ? p.ParameterId == value.ParameterId : p.ParameterName == value.ParameterName);
                // A match becomes one more filter on the parameter's Id with its operator, added
                // after the view's own filters.
                if (parameter != null)
                    listRequest.Filters.Add(new FilterCondition(parameter.Id, parameter.Operator, new List<string>(value.Values)));
            }
            var response = await packageActions.GetPackageList(view.ListType, listRequest);
            return new PackageViewDataResponse(response.ListData, response.RecordsCount);
        }
    }
}
