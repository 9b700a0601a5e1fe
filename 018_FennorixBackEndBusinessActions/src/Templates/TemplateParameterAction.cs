using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The parameters a package declares, and those of the packages above it.
    /// </summary>
    public class TemplateParameterAction : BaseActionWithSession
    {
        public TemplateParameterAction(Guid actionId)
            : base(actionId)
        {
        }

        public List<TemplateParameterMessage> GetTemplateParameters(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // These are only the package's own parameters; the inherited ones come from
                // GetBranchParameters.
                return DataAdapterFactory.Instance.GetTemplateParameterDataAdapter(TenantId).GetTemplateParameters(new Package(req.PackageId), context).ConvertAll(PackageAction.ToParameterMessage);
            }
        }

        /// <summary>
        /// The parameters of the package and of every package above it, the package's own first.
        /// </summary>
        public List<TemplateParameterMessage> GetInheritedTemplateParameters(SimplePackageRequestResponse req)
        {
            return this.GetBranchParameters(req.PackageId).ConvertAll(PackageAction.ToParameterMessage);
        }

        public TemplateParameterMessage GetTemplateParameter(TemplateParameterRequest req)
        {
            // The package's own parameters come first, so if a parent declares the same id, the
            // package's one is returned.
            var parameter = this.GetBranchParameters(req.PackageId).FirstOrDefault(p => p.Id == req.ParameterId);
            // The id must belong to this package or a package above it; a parameter found
            // elsewhere still counts as not found.
            if (parameter == null)
                throw new ObjectNotFoundException("TemplateParameter " + req.ParameterId);
            return PackageAction.ToParameterMessage(parameter);
        }

        private List<TemplateParameter> GetBranchParameters(Guid packageId)
        {
            var parameters = DataAdapterFactory.Instance.GetTemplateParameterDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var package = new Package(packageId);
                // ToList runs inside the using block, so both queries are read before the context
                // is disposed.
                return parameters.GetTemplateParameters(package, context).Concat(parameters.GetParentsTemplateParameters(package, context)).ToList();
            }
        }
    }
}
