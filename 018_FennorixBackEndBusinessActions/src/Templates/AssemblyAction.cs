using System;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The assemblies of step and integration classes, which designers and engines load.
    /// </summary>
    public class AssemblyAction : BaseActionWithSession
    {
        public AssemblyAction(Guid actionId)
            : base(actionId)
        {
        }

        public byte[] GetAssemblyByName(string name)
        {
            using (var context = new DataAccessContext())
            {
                // The assembly is read through the step class adapter of the session's tenant. A
                // null result means the tenant has no assembly of that name, and it is reported as
                // not found rather than returned.
                byte[] content = DataAdapterFactory.Instance.GetTemplateStepClassAdapter(TenantId).GetAssembly(name, context);
                if (content == null)
                    throw new ObjectNotFoundException("Assembly " + name);
                return content;
            }
        }
    }
}
