using System;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.SessionManagement;
using Fennorix.Common;
using Fennorix.Mvc.Actions;

namespace Fennorix.BPM.Mvc.Actions
{
    public class BPMSecurityActions : BPMActions
    {
        public BPMSecurityActions(BPMSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Whether the session's user may do the operation on the package.
        /// </summary>
        public async Task<bool> IsOperationAllowed(Guid packageId, PackageOperation operation)
        {
            return (await new SecurityActions(SessionManager).GetMyPackageSecurityDescriptorAsync(packageId)).Contains(operation);
        }
    }
}
