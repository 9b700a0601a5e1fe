/*
 * Extends License with public fields for a maximum storage and a maximum number of execution
 * points, both zero unless set.
 */
namespace Qframework.Common.Security.Licenses
{
    public class CloudLicense : License
    {
        public decimal MaxStorage;

        public int MaxExecutionPoints;
    }
}
