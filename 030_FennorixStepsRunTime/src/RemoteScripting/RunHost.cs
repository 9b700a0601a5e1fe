using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration.Scripting;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Attachment = Fennorix.Steps.Configuration.Scripting.Attachment;
using User = Fennorix.Steps.Configuration.Scripting.User;

namespace Fennorix.Steps.RunTime.RemoteScripting
{
    /// <summary>
    /// The host a script runs against: it hands the script its code and context, takes back the
    /// context the script changed into the thread's flow, and answers the script's calls about
    /// the flow's roles, attachments and its users' task loads. Calls on what this back end does
    /// not keep (substitutions, managers, extended properties, counters, calendars, data sources,
    /// template parameters) throw NotSupportedException.
    /// </summary>
    public class RunHost : IRemoteScriptHost, IScriptHost
    {
        private readonly FlowThread thread;
        private readonly Guid tenantId;
        /// <summary>
        /// Reads and writes go through separate contexts; each adapter call below is given the one
        /// matching its kind.
        /// </summary>
        private readonly DataAccessContext readContext;
        private readonly DataAccessContext writeContext;

        public RunHost(Guid actionId, FlowThread thread, Guid tenantId, DataAccessContext readContext, DataAccessContext writeContext)
        {
            ActionId = actionId;
            this.thread = thread;
            this.tenantId = tenantId;
            this.readContext = readContext;
            this.writeContext = writeContext;
        }

        public Guid ActionId { get; private set; }

        public ExecutionCodeInfo CodeInfo { get; set; }

        /// <summary>
        /// False until the script calls UpdateEvaluationResult.
        /// </summary>
        public bool EvaluationResult { get; private set; }

        public ExecutionCodeInfo GetExecutionCodeInfo()
        {
            return CodeInfo;
        }

        /// <summary>
        /// Writes the data values the script changed into the flow: a changed Value becomes the
        /// data's one value, else changed Values replace the data's values.
        /// </summary>
        public void UpdateThreadContext(ThreadContext updatedContext)
        {
            foreach (Data data in updatedContext.Flow.Data)
            {
                // Data the script reports but the flow does not have is ignored, not added.
                FlowData flowData = thread.Flow.FindData(data.Id);
                if (flowData == null)
                    continue;
                // Value wins over Values when the two disagree. Values {"a","b"} with Value "c"
                // gives {"c"}; Value "a" keeps {"a","b"}; Value null with Values {"a"} gives an
                // empty list, so nulling Value clears the data.
                List<string> values = data.Values.Select(v => ToText(v.Value)).ToList();
                if (ToText(data.Value) != values.FirstOrDefault())
                    values = data.Value == null ? new List<string>() : new List<string> { ToText(data.Value) };
                // Unchanged data keeps its status, so only data whose text really changed gets
                // marked.
                if (values.SequenceEqual(flowData.Values.Select(v => v.Value)))
                    continue;
                flowData.Values = values.Select(v => new FlowDataInstance(v)).ToList();
                flowData.Status = ItemStatus.Updated;
            }
        }

        public void UpdateEvaluationResult(bool evaluationResult)
        {
            EvaluationResult = evaluationResult;
        }

        public void SetException(Exception exception)
        {
            // Messages accumulate one line per call; only the message text is kept, not the stack
            // trace.
            thread.ErrorMessage.AppendLine(exception.Message);
        }

        public void SetErrorMessage(string errorMessage)
        {
            thread.ErrorMessage.AppendLine(errorMessage);
        }

        public Guid[] GetFlowRoleMembers(Guid templateRoleId)
        {
            FlowRole role = thread.Flow.FindRole(templateRoleId);
            // An unknown role gives an empty array, never null.
            return role == null ? new Guid[0] : role.Members.Select(m => m.Id).ToArray();
        }

        public Dictionary<Guid, int> GetUsersTaskLoad(Guid[] users)
        {
            // A null template id counts tasks across all templates.
            return DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId).GetUsersTaskLoad(users, null, readContext);
        }

        public Dictionary<Guid, int> GetUsersTaskLoadForTemplate(Guid[] users)
        {
            // Needs thread.Flow.TemplateVersion loaded; a null version throws
            // NullReferenceException here.
            return DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId).GetUsersTaskLoad(users, thread.Flow.TemplateVersion.TemplateId, readContext);
        }

        public Guid GetUserWithLeastTasks(Guid[] users)
        {
            // Only users present in the returned dictionary are candidates; an empty result gives
            // Guid.Empty. Among equal loads the stable sort keeps the dictionary's enumeration
            // order.
            return GetUsersTaskLoad(users).OrderBy(l => l.Value).Select(l => l.Key).FirstOrDefault();
        }

        public Guid GetUserWithLeastTasksForTemplate(Guid[] users)
        {
            return GetUsersTaskLoadForTemplate(users).OrderBy(l => l.Value).Select(l => l.Key).FirstOrDefault();
        }

        public void AddAttachment(string path)
        {
            // The file is read whole into memory; only its file-name part becomes the attachment
            // name.
            AddAttachment(System.IO.Path.GetFileName(path), System.IO.File.ReadAllBytes(path));
        }

        public void AddAttachment(string name, byte[] content)
        {
            var attachment = new FlowAttachment { Flow = thread.Flow, Name = name, Content = content };
            // Stored as added by the flow's starter user, or Guid.Empty when the flow has none,
            // before it joins the in-memory list.
            DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).Insert(attachment, thread.Flow.StarterUser == null ? Guid.Empty : thread.Flow.StarterUser.Id, writeContext);
            thread.Flow.Attachments.Add(attachment);
        }

        public byte[] GetAttachmentContent(string name)
        {
            FlowAttachment attachment = FindAttachment(name);
            // The script interface is synchronous, so the async content load is waited on here.
            DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).FillContentAsync(attachment, readContext).GetAwaiter().GetResult();
            return attachment.Content;
        }

        public Attachment GetAttachment(string name)
        {
            FlowAttachment attachment = FindAttachment(name);
            // Only id and name; the content is fetched through GetAttachmentContent.
            return new Attachment { Id = attachment.Id, Name = attachment.Name };
        }

        public void RenameAttachment(string oldName, string newName)
        {
            FlowAttachment attachment = FindAttachment(oldName);
            // The in-memory name changes first; UpdateProperties then writes it.
            attachment.Name = newName;
            DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).UpdateProperties(attachment, writeContext);
        }

        private FlowAttachment FindAttachment(string name)
        {
            var attachments = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId);
            // Attachments are reloaded from the store on every lookup, so ones added since the
            // flow was loaded are found.
            attachments.FillFlowAttachments(thread.Flow, readContext);
            FlowAttachment attachment = thread.Flow.FindAttachment(name);
            if (attachment == null)
                throw new Qframework.Common.Exceptions.ObjectNotFoundException(name);
            return attachment;
        }

        private static string ToText(object value)
        {
            // Dates are written in UTC to the millisecond, the form FlowContext.ToValue reads
            // back: a local 14:30:05.5 at UTC+2 becomes "...T12:30:05.500Z". Other values use the
            // invariant culture, so 1.5 stays "1.5".
            return value is DateTime ? ((DateTime)value).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each call below throws NotSupportedException.
        /// </summary>
        public Guid GetUserID(string loginName, string securityProviderName) { throw new NotSupportedException(); }
        public Guid GetUserID(string logOnName) { throw new NotSupportedException(); }
        public User GetUser(Guid userId) { throw new NotSupportedException(); }
        public User GetUser(string loginName, string securityProviderName) { throw new NotSupportedException(); }
        public User GetUser(string loginName) { throw new NotSupportedException(); }
        public Guid[] GetManagersOf(Guid userId) { throw new NotSupportedException(); }
        public Guid[] GetDirectManagersOfGroup(Guid groupId) { throw new NotSupportedException(); }
        public Guid[] GetDirectManagersOfUser(Guid userId) { throw new NotSupportedException(); }
        public Guid[] GetManagedUsers(Guid userId) { throw new NotSupportedException(); }
        public Task GetTask(Guid flowStepId) { throw new NotSupportedException(); }
        public Task GetTask(string flowStepName) { throw new NotSupportedException(); }
        public void AddSubstitution(Guid userId, DateTime from, DateTime to, Guid substituteId) { throw new NotSupportedException(); }
        public void RespondTask(Guid flowStepId, string responseKey) { throw new NotSupportedException(); }
        public void RespondTask(string flowStepName, string responseKey) { throw new NotSupportedException(); }
        public void RespondTask(Guid flowStepId, string responseKey, byte progress) { throw new NotSupportedException(); }
        public void RespondTask(string flowStepName, string responseKey, byte progress) { throw new NotSupportedException(); }
        public string GetSystemParameter(string parameterKey) { throw new NotSupportedException(); }
        public string GetCustomParameter(string parameterKey) { throw new NotSupportedException(); }
        public Guid[] ResolveAddressees(Guid templateStepId) { throw new NotSupportedException(); }
        public Guid[] ResolveAddressees(string templateStepName) { throw new NotSupportedException(); }
        public Addressee[] ResolveAddresseesWithInfo(Guid templateStepId) { throw new NotSupportedException(); }
        public Addressee[] ResolveAddresseesWithInfo(string templateStepName) { throw new NotSupportedException(); }
        public DateTime GetCalendarDate(Guid calendarId, DateTime date) { throw new NotSupportedException(); }
        public DateTime GetCalendarDateUTC(Guid calendarId, DateTime date) { throw new NotSupportedException(); }
        public DateTime GetCalendarDate(Guid calendarId, DateTime date, TimeSpan span) { throw new NotSupportedException(); }
        public DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, TimeSpan span) { throw new NotSupportedException(); }
        public DateTime GetCalendarDate(Guid calendarId, DateTime date, int days) { throw new NotSupportedException(); }
        public DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, int days) { throw new NotSupportedException(); }
        public Guid[] GetUsersByMemberID(Guid memberId) { throw new NotSupportedException(); }
        public Guid[] GetUsersByExtendedProperty(string propertyName, string value) { throw new NotSupportedException(); }
        public Guid[] GetUsersByExtendedProperty(string propertyName, int value) { throw new NotSupportedException(); }
        public void ResetFlowCounter(string flowStepName) { throw new NotSupportedException(); }
        public void ResetFlowCounter(Guid flowStepId) { throw new NotSupportedException(); }
        public string GetDataSourceItemDescription(Guid dataDomainId, string keyValue) { throw new NotSupportedException(); }
        public string GetDataSourceItemDescription(Guid dataDomainId, string keyValue, NameValueCollection parameters) { throw new NotSupportedException(); }
        public TemplateParameter GetTemplateParameter(Guid parameterId) { throw new NotSupportedException(); }
        public TemplateParameter GetTemplateParameter(string parameterName) { throw new NotSupportedException(); }
        public Guid GetSecurityMemberID(string memberName, MemberType memberType) { throw new NotSupportedException(); }
        public void FinalizeWaitingStep(Guid templateStepId) { throw new NotSupportedException(); }
        public void FinalizeWaitingStep(string templateStepName) { throw new NotSupportedException(); }
    }
}
