/*
 * Chooses the cost table by licensing type: User licensing gets the user-based table, and every
 * other value, including any added later, gets the consumption-based one.
 */
using Fennorix.Common;

namespace Fennorix.Steps.RunTime.StepExecutionPoints
{
    public static class StepExecutionPointsFactory
    {
        public static IStepExecutionPoints GetStepExecutionPoints(TenantLicensingType licensingType)
        {
            if (licensingType == TenantLicensingType.User)
            {
                return UserBasedStepExecutionPoints.Instance;
            }

            return ConsumptionBasedStepExecutionPoints.Instance;
        }
    }
}
