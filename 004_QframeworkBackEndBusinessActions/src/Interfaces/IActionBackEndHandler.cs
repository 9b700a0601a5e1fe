/*
 * Contract for initializing a back-end action with a call id and an optional tenant id.
 */
using System;

namespace Qframework.BackEnd.BusinessActions.Interfaces
{
    public interface IActionBackEndHandler
    {
        void Initialize(Guid actionId);

        void Initialize(Guid actionId, Guid tenantId);
    }
}
