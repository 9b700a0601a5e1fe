/*
 * Extends the task render info with the guest's token and e-mail.
 */
namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    public class GuestTaskRenderInfoResponse : TaskRenderInfoResponse
    {
        public string Token { get; set; }


        public string Email { get; set; }
    }
}
