using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;

namespace Fennorix.Web.Mvc
{
    public partial class PackageActions
    {
        /// <summary>
        /// The package with its sub-packages, templates and versions.
        /// </summary>
        public Task<PackageRequestResponse> GetPackageTree(Guid packageId)
        {
            return SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageTree", new { packageId });
        }

        /// <summary>
        /// The filter operators a list column of the data type offers.
        /// </summary>
        public List<string> GetOperatorsForType(DomainDataType dataType)
        {
            // Every type gets Equals and NotEquals first, and IsNull and IsNotNull last.
            var operators = new List<ListFilterOperator> { ListFilterOperator.Equals, ListFilterOperator.NotEquals };
            switch (dataType)
            {
                // Boolean and Guid get no further operators.
                case DomainDataType.Boolean:
                case DomainDataType.Guid:
                    break;
                case DomainDataType.String:
                case DomainDataType.Text:
                    operators.AddRange(new[] { ListFilterOperator.Contains, ListFilterOperator.NotContains, ListFilterOperator.StartsWith, ListFilterOperator.EndsWith });
                    break;
                // Any type not listed above gets the ordering operators and Between.
                default:
                    operators.AddRange(new[] { ListFilterOperator.Greater, ListFilterOperator.GreaterOrEqual, ListFilterOperator.Lesser, ListFilterOperator.LesserOrEqual, ListFilterOperator.Between });
                    break;
            }
            operators.AddRange(new[] { ListFilterOperator.IsNull, ListFilterOperator.IsNotNull });
            // The names are the enum member names. For example, a String column gives Equals,
            // NotEquals, Contains, NotContains, StartsWith, EndsWith, IsNull, IsNotNull.
            return operators.ConvertAll(o => o.ToString());
        }
    }
}
