using System;
using System.Data;
using Fennorix.Sharepoint.WebParts.BusinessLayer.wsSharepoint;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer
{
    /// <summary>
    /// A view's rows, from the ASMX service WebLists at FennorixUrl, called as the web parts'
    /// account.
    /// </summary>
    public static class Lists
    {
        public static PackageViewDataResponseBC GetPackageViewData(PackageViewDataRequest request)
        {
            var service = new WebLists(FennorixConfig.GetConfigValue("FennorixUrl").TrimEnd('/') + "/WebLists.asmx",
                FennorixConfig.GetConfigValue("FennorixUser"), FennorixConfig.GetConfigValue("FennorixPassword"));
            var response = service.GetPackageViewData(request);
            var data = new DataSet();
            data.Tables.Add(response.Data ?? new DataTable());
            return new PackageViewDataResponseBC { Data = data, RecordsCount = response.RecordsCount };
        }

        /// <summary>
        /// The ASMX services read shared views only.
        /// </summary>
        public static PackageViewDataResponseBC GetMyPackageViewData(PackageViewDataRequest request)
        {
            throw new NotSupportedException("The Fennorix services read no personal view.");
        }
    }
}
