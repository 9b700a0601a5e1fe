using System;
using System.Collections.Specialized;
using System.Linq;
using Fennorix.Common;

namespace Fennorix.BackEnd.BusinessActions.Validators
{
    /// <summary>
    /// Reads the package operations a call was validated for from its pipeline variables.
    /// </summary>
    public static class PackageValidatorHelper
    {
        /// <summary>
        /// The pipeline variable that lists the validated operations, comma separated.
        /// </summary>
        public const string ValidationsKey = "PackageValidations";

        public static PackageOperation[] ExtractValidationTypes(NameValueCollection variables)
        {
            string value = variables == null ? null : variables[ValidationsKey];
            if (string.IsNullOrEmpty(value))
                return new PackageOperation[0];
            return value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(name => (PackageOperation)Enum.Parse(typeof(PackageOperation), name.Trim()))
                .ToArray();
        }
    }
}
