using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    public partial class PackageAction
    {
        /// <summary>
        /// The versions the user acted on last (by the package log), most recent first, each with its own fields.
        /// </summary>
        public List<PackageRequestResponse> GetMyRecentTemplateVersions()
        {
            using (var context = new DataAccessContext())
            {
                return this.Packages.GetUserRecentTemplateVersions(this.UserId, context).ConvertAll(id =>
                {
                    var version = this.LoadPackage(id, context);
                    var response = NewResponse(version);
                    this.FillSimplePackageRequestResponse(response, version);
                    return response;
                });
            }
        }
    }
}
