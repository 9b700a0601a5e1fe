/*
 * Declares storage operations on a FlowAttachment without any DataAccessContext or connection
 * attributes. FillCheckOut, CheckOut, CheckIn and UndoCheckOut are synchronous, while the other
 * seven members return Task.
 */
using Fennorix.BusinessLayer.Flows;
using System.Threading.Tasks;

namespace Fennorix.DataLayer.Storage
{
    public interface IStorage
    {
        Task Fill(FlowAttachment flowAttachment);

        void FillCheckOut(FlowAttachment flowAttachment);

        void CheckOut(FlowAttachment flowAttachment);

        void CheckIn(FlowAttachment flowAttachment);

        void UndoCheckOut(FlowAttachment flowAttachment);

        Task Delete(FlowAttachment flowAttachment);

        Task Update(FlowAttachment flowAttachment);

        Task UpdateCheckOut(FlowAttachment flowAttachment);

        Task Add(FlowAttachment flowAttachment);

        Task GenerateVersion(FlowAttachment flowAttachment);

        Task RollBack(FlowAttachment flowAttachment);
    }
}
