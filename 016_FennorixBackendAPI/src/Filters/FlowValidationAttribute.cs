using System;
using Fennorix.Backend.API.Handlers;
using Fennorix.Common;

namespace Fennorix.Backend.API.Filters
{
    /// <summary>
    /// A package validation of a flow or task call, made by a session's user or by a guest.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class FlowValidationAttribute : PackageValidationAttribute
    {
        protected readonly TaskRequestType taskRequestType;

        public FlowValidationAttribute(PackageOperation[] packageOperations, PackageRequestType packageRequestType, PackageOperationsCondition packageOperationsCondition, TaskRequestType taskRequestType, int logLevel = 10)
            : base(packageOperations, packageRequestType, packageOperationsCondition, logLevel)
        {
            this.taskRequestType = taskRequestType;
        }
    }
}
