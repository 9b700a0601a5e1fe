/*
 * Lists the services a script can call on its host: adding, reading and renaming attachments,
 * calendar date arithmetic, user, group, manager and role lookups, task load counts, task
 * responses, flow counters, addressee resolution, waiting-step finalization and parameter reads.
 * Most operations come as overloads keyed either by Guid or by name or logon. The file also
 * defines enums for task target, role member kind and security member kind.
 */
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace Fennorix.Steps.Configuration.Scripting
{
    public interface IScriptHost
    {
        /// <summary>
        /// An attachment is added either from a file path or from a name with its raw bytes.
        /// </summary>
        void AddAttachment(string path);
        void AddAttachment(string name, byte[] content);
        void AddSubstitution(Guid userId, DateTime from, DateTime to, Guid substituteId);
        byte[] GetAttachmentContent(string name);
        Attachment GetAttachment(string name);
        /// <summary>
        /// Calendar lookups come in local and UTC pairs, taking no offset, a TimeSpan, or a whole
        /// number of days.
        /// </summary>
        DateTime GetCalendarDate(Guid calendarId, DateTime date);
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date);
        DateTime GetCalendarDate(Guid calendarId, DateTime date, TimeSpan span);
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, TimeSpan span);
        DateTime GetCalendarDate(Guid calendarId, DateTime date, int days);
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, int days);
        string GetDataSourceItemDescription(Guid dataDomainId, string keyValue);
        /// <summary>
        /// Same description lookup with an added NameValueCollection of parameters.
        /// </summary>
        string GetDataSourceItemDescription(Guid dataDomainId, string keyValue, NameValueCollection parameters);
        Guid[] GetFlowRoleMembers(Guid templateRoleId);
        Guid[] GetManagedUsers(Guid memberId);
        Guid[] GetManagersOf(Guid memberId);
        Guid[] GetDirectManagersOfGroup(Guid groupId);
        Guid[] GetDirectManagersOfUser(Guid userId);
        string GetSystemParameter(string parameterKey);
        string GetCustomParameter(string parameterKey);
        Task GetTask(Guid flowStepId);
        Task GetTask(string flowStepName);
        User GetUser(Guid userId);
        User GetUser(string logon);
        User GetUser(string loginName, string domainName);
        Guid GetUserID(string loginName, string domainName);
        Guid GetUserID(string logon);
        Guid[] GetUsersByExtendedProperty(string propertyName, int value);
        Guid[] GetUsersByExtendedProperty(string propertyName, string value);
        Guid[] GetUsersByMemberID(Guid memberId);
        /// <summary>
        /// Results are dictionaries keyed by user Guid with int values, built from the Guid array
        /// passed in.
        /// </summary>
        System.Collections.Generic.Dictionary<Guid, int> GetUsersTaskLoad(Guid[] users);
        System.Collections.Generic.Dictionary<Guid, int> GetUsersTaskLoadForTemplate(Guid[] users);
        /// <summary>
        /// Returns one Guid for a user picked from the given array.
        /// </summary>
        Guid GetUserWithLeastTasks(Guid[] users);
        Guid GetUserWithLeastTasksForTemplate(Guid[] users);
        void ResetFlowCounter(Guid templateStepId);
        void ResetFlowCounter(string templateStepName);
        Guid[] ResolveAddressees(Guid templateStepId);
        Guid[] ResolveAddressees(string templateStepName);
        Addressee[] ResolveAddresseesWithInfo(Guid templateStepId);
        Addressee[] ResolveAddresseesWithInfo(string templateStepName);
        void RespondTask(Guid flowStepId, string responseKey);
        /// <summary>
        /// The progress overloads take a byte, so 0 to 255.
        /// </summary>
        void RespondTask(Guid flowStepId, string responseKey, Byte progress);
        void RespondTask(string flowStepName, string responseKey);
        void RespondTask(string flowStepName, string responseKey, byte progress);
        TemplateParameter GetTemplateParameter(Guid parameterId);
        TemplateParameter GetTemplateParameter(string parameterName);
        void RenameAttachment(string oldName, string newName);
        /// <summary>
        /// MemberType, declared below, tells which kind of security member the name refers to.
        /// </summary>
        Guid GetSecurityMemberID(string memberName, MemberType memberType);
        void FinalizeWaitingStep(Guid templateStepId);
        void FinalizeWaitingStep(string templateStepName);
    }

    public enum TaskToType
    {
        User,
        WorkQueue,
        External
    }

    public enum RoleMemberType
    {
        SecurityMember,
        Role
    }

    /// <summary>
    /// Argument type for GetSecurityMemberID: user, group or node.
    /// </summary>
    public enum MemberType
    {
        User,
        Group,
        Node
    }
}
