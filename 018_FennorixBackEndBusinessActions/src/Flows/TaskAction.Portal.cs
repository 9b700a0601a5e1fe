using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Common;
using Fennorix.Common.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Flows.FlowStepActionToDataAdapters;
using OtpNet;
using Qframework.Common;
using Qframework.Common.Configuration;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The portal's task operations: a response chosen in a task's e-mail or fired quickly from a
    /// list, and a guest's task named by the guest's token (its task, response, second factor and
    /// the actions sent to it).
    /// </summary>
    public partial class TaskAction
    {
        /// <summary>
        /// Whether the response fired for the task has been recorded: the task holds a response.
        /// </summary>
        public bool CheckFiredQuickResponseStatus(BackgroundResponseCompletedRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                FlowStepTo stepTo = GetStepTo(req.FlowStepToId, context);
                if (stepTo.FlowId != req.FlowId || stepTo.FlowStepId != req.FlowStepId)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                return stepTo.ResponseKey != null;
            }
        }

        /// <summary>
        /// Responds the task with the response its e-mail's link names and the comment given.
        /// </summary>
        public async Task<RespondEmailTaskResponse> RespondEmailTaskAsync(RespondEmailTaskRequest req)
        {
            TaskMessage task = GetTask(req);
            await RespondAsync(new TaskMessage { FlowId = req.FlowId, FlowStepId = req.FlowStepId, FlowStepToId = req.FlowStepToId, ResponseKey = req.Key, FlowComment = req.Comment });
            return new RespondEmailTaskResponse { FlowId = req.FlowId, FlowStepId = req.FlowStepId, FlowStepToId = req.FlowStepToId, ResponseText = req.Key, Subject = task.TaskName };
        }

        /// <summary>
        /// The task a guest's token names, in the token's tenant.
        /// </summary>
        public TaskMessage GetGuestTask(GuestToken token)
        {
            TenantId = token.TenantId;
            return GetTask(new TaskRequest(token.FlowId, token.FlowStepId, token.FlowStepToId));
        }

        public Task RespondAsGuestAsync(GuestTaskMessage req)
        {
            TenantId = req.TenantId;
            return RespondAsync(req);
        }

        public Task<RespondEmailTaskResponse> GuestRespondEmailTaskAsync(GuestRespondEmailTaskRequest req)
        {
            req.UnpackToken();
            TenantId = req.TenantId;
            return RespondEmailTaskAsync(new RespondEmailTaskRequest(req.FlowId, req.FlowStepId, req.FlowStepToId, req.Key, req.Comment));
        }

        /// <summary>
        /// Marks the action sent to the guest's task read, once; an action of another flow than
        /// the token's is not found.
        /// </summary>
        public void SetGuestActionToAsRead(GuestToken token, Guid actionId, Guid actionToId)
        {
            TenantId = token.TenantId;
            using (var context = new DataAccessContext())
            {
                if (new FlowStepActionToReadDataAdapter { TenantId = TenantId }.SetAsRead(token.FlowId, actionId, actionToId, context) == 0)
                    throw new ObjectNotFoundException(actionToId.ToString());
            }
        }

        /// <summary>
        /// Sends the guest a one-time code by e-mail (an HOTP of the task's secret at a new
        /// counter) and gives the token that waits for it.
        /// </summary>
        public string RequestGuestTask2FA(GuestToken token)
        {
            TenantId = token.TenantId;
            long counter = DateTime.UtcNow.Ticks;
            string code = new Hotp(GetTaskSecret(token)).ComputeHOTP(counter);
            using (var context = new DataAccessContext())
            {
                var notification = new SenderNotification
                {
                    TenantId = TenantId,
                    ActionId = ActionGuid,
                    MailType = MailType.InteractiveActionMessage,
                    FlowId = token.FlowId,
                    FlowStepId = token.FlowStepId,
                    Email = token.Email,
                    Subject = code,
                    Body = code,
                    MailFormat = MailFormat.Text,
                    Status = NotificationStatus.Pending,
                    PushStatus = NotificationStatus.Sent
                };
                DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().PersistNotification(notification, context);
            }
            token.TwoFactorAuthentication = new TwoFactorAuthenticationClaim(counter);
            token.ResetDuration();
            return token.GetJwt();
        }

        /// <summary>
        /// Checks the code sent for the token; a right one gives the token that holds the second
        /// factor completed.
        /// </summary>
        public GuestTask2FAValidationResponse ValidateGuestTask2FA(GuestToken token, string hotp)
        {
            var claim = token.TwoFactorAuthentication;
            if (claim == null || !claim.CodeSent || string.IsNullOrEmpty(hotp)
                || !new Hotp(GetTaskSecret(token)).VerifyHotp(hotp.Trim(), claim.Counter))
                return new GuestTask2FAValidationResponse { Success = false };
            token.TwoFactorAuthentication = new TwoFactorAuthenticationClaim(true);
            token.ResetDuration();
            return new GuestTask2FAValidationResponse { Success = true, UpdatedToken = token.GetJwt() };
        }

        /// <summary>
        /// The secret of a guest's task: the back end's key over the task and the guest's address.
        /// </summary>
        private static byte[] GetTaskSecret(GuestToken token)
        {
            using (var hmac = new HMACSHA256(SystemConfiguration.Instance.GetSecurityKey("qframe")))
                return hmac.ComputeHash(Encoding.UTF8.GetBytes(token.FlowStepToId + "|" + token.Email.ToLowerInvariant()));
        }
    }
}
