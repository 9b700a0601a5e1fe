/*
 * Extends the base action so that Initialize with one id fetches the collection registered for
 * that id in BusinessActionPipelineVariables and copies UserId, SessionId and TenantId from it.
 * The two-argument Initialize is inherited and loads no parameters.
 */
using System;
using System.Collections.Specialized;

namespace Qframework.BackEnd.BusinessActions
{
    public class BaseActionWithSession : BaseAction
    {
        private Guid _userId;
        private Guid _sessionId;
        private NameValueCollection _params;

        public BaseActionWithSession()
        {
        }

        public BaseActionWithSession(Guid actionId) : base(actionId)
        {
        }

        protected Guid UserId { get => _userId; set => _userId = value; }

        protected Guid SessionId { get => _sessionId; set => _sessionId = value; }

        protected NameValueCollection Parameters { get => _params; set => _params = value; }

        /// <inheritdoc/>
        public override void Initialize(Guid actionId)
        {
            base.Initialize(actionId);
            // This must run after the base step, because LoadParameters looks up the collection by
            // ActionGuid.
            LoadParameters();
        }

        private void LoadParameters()
        {
            // AddNew must already have been called for this id. Otherwise GetItem yields null and
            // the reads below fail. An empty or absent key leaves its Guid unchanged, and text
            // that is not a Guid throws FormatException.
            Parameters = BusinessActionPipelineVariables.GetItem(ActionGuid);
            if (!string.IsNullOrEmpty(Parameters["UserId"]))
                UserId = new Guid(Parameters["UserId"]);
            if (!string.IsNullOrEmpty(Parameters["SessionId"]))
                SessionId = new Guid(Parameters["SessionId"]);
            if (!string.IsNullOrEmpty(Parameters["TenantId"]))
                TenantId = new Guid(Parameters["TenantId"]);
        }
    }
}
