using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer.Properties;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowStepToDataAdapters
{
    /// <summary>
    /// Oracle implementation of the response-key check for a flow step destination.
    /// </summary>
    public class FlowStepToDataAdapterOra : FlowStepToDataAdapter
    {
        /// <summary>
        /// Skipped when ResponseKey is null or empty. Otherwise it looks for another destination on
        /// the same flow and step with the same key, excluding this FlowStepToId. It throws
        /// FunctionalException(InvalidResponseKey) when that lookup finds such a destination.
        /// </summary>
        protected override void ValidateResponse(FlowStepTo persistibleObject, Qframework.Common.DataLayer.DataAccessContext context)
        {
            if (!string.IsNullOrEmpty(persistibleObject.ResponseKey) && DataAccessHelper.ExecuteScalar(
                    "SELECT TOP(1) f.FlowProvidedId FROM fennorix.FlowStepTos r " +
                    "    INNER JOIN fennorix.FlowSteps s ON r.FlowStepId = s.FlowStepId " +
                    "    INNER JOIN fennorix.Flows f ON s.FlowProvidedId = f.FlowProvidedId " +
                    "    INNER JOIN fennorix.FlowVersions v ON f.FlowVersionId = v.FlowVersionId and f.TenantId = v.TenantId " +
                    "    WHERE r.TenantProvidedId = '" + TenantId + "' AND f.FlowProvidedId = "
                    + DataAccessHelper.GetString(persistibleObject.FlowId) +
                    "    AND s.FlowStepId = " + DataAccessHelper.GetString(persistibleObject.FlowStepId) +
                    "    AND r.FlowStepToId != " + DataAccessHelper.GetString(persistibleObject.FlowStepToId) +
                    "    AND r.ResponseKey = '" +
                    DataAccessHelper.StringClean(
                        DataAccessHelper.GetXPathForAttributeValue(persistibleObject.ResponseKey)) + "'", context) != null)
            {
                throw new Qframework.Common.Exceptions.FunctionalException(Resources.InvalidResponseKey);
            }
        }
    }
}
