using System;
using Fennorix.Backend.API.Handlers;
using Fennorix.Common;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// A package validation that lets the call through when any one of its operations is allowed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class PackageBranchValidationAttribute : PackageValidationAttribute
    {
        public PackageBranchValidationAttribute(PackageOperation[] validOperations, PackageRequestType requestType, int logLevel = 10)
            : base(validOperations, requestType, PackageOperationsCondition.Any, logLevel)
        {
        }
    }
}
