/*
 * Defines the WCF service contract that remote script code uses to work with a running flow. A few
 * operations carry execution state back and forth, such as code info, thread context, the
 * evaluation result and error reports. The rest look up or change users, managers, tasks,
 * parameters, calendars and attachments. WCF needs a unique operation name for every method in a
 * contract. So in each overload group all but one method set an explicit Name, and clients calling
 * by operation name must use those names.
 */
namespace Fennorix.Steps.RunTime.RemoteScripting
{
    using Fennorix.Steps.Configuration.Scripting;
    using Fennorix.Steps.RunTime.RemoteScripting.WcfUtilities;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ServiceModel;
    using System.Threading.Tasks;

    /// <summary>
    /// Values such as Exception, ThreadContext and NameValueCollection cross the channel as
    /// parameters or results, so every type used here must be serializable by the serializer this
    /// contract is configured with.
    /// </summary>
    [ServiceContract]
    [NetDataContractBehavior]
    public interface IRemoteScriptHost
    {
        [OperationContract]
        ExecutionCodeInfo GetExecutionCodeInfo();

        [OperationContract]
        void UpdateThreadContext(ThreadContext updatedContext);

        [OperationContract]
        void UpdateEvaluationResult(bool evaluationResult);

        /// <summary>
        /// SetException and SetErrorMessage let the script report a failure back through the
        /// contract as data.
        /// </summary>
        [OperationContract]
        void SetException(Exception exception);

        [OperationContract]
        void SetErrorMessage(string errorMessage);

        /// <summary>
        /// This overload is exposed as GetUserIdWithProvider, while the single-argument overload
        /// below keeps the default name GetUserID.
        /// </summary>
        [OperationContract(Name="GetUserIdWithProvider")]
        Guid GetUserID(string loginName, string securityProviderName);

        [OperationContract]
        Guid GetUserID(string logOnName);

        /// <summary>
        /// The Guid overload keeps the default name GetUser; the two string overloads are renamed
        /// so the three don't collide.
        /// </summary>
        [OperationContract]
        User GetUser(Guid userId);

        [OperationContract(Name="GetUserByLoginAndProvider")]
        User GetUser(string loginName, string securityProviderName);

        [OperationContract(Name="GetUserByProvider")]
        User GetUser(string loginName);

        [OperationContract]
        Guid[] GetManagersOf(Guid userId);

        [OperationContract]
        Guid[] GetDirectManagersOfGroup(Guid groupId);

        [OperationContract]
        Guid[] GetDirectManagersOfUser(Guid userId);

        [OperationContract]
        Guid[] GetManagedUsers(Guid userId);

        /// <summary>
        /// The Guid overload keeps the name GetTask and the step-name overload is exposed as
        /// GetTaskByStepName.
        /// </summary>
        [OperationContract]
        Task GetTask(Guid flowStepId);

        [OperationContract(Name = "GetTaskByStepName")]
        Task GetTask(string flowStepName);

        [OperationContract]
        void AddSubstitution(Guid userId, DateTime from, DateTime to, Guid substituteId);

        /// <summary>
        /// The four RespondTask overloads map to four wire names: the step is given by id or by
        /// name, optionally with a progress byte in the range 0 to 255.
        /// </summary>
        [OperationContract]
        void RespondTask(Guid flowStepId, string responseKey);

        [OperationContract(Name = "RespondTaskByStepName")]
        void RespondTask(string flowStepName, string responseKey);

        [OperationContract(Name = "RespondTaskWithProgress")]
        void RespondTask(Guid flowStepId, string responseKey, byte progress);

        [OperationContract(Name = "RespondTaskByStepNameWithProgress")]
        void RespondTask(string flowStepName, string responseKey, byte progress);

        [OperationContract]
        string GetSystemParameter(string parameterKey);

        [OperationContract]
        string GetCustomParameter(string parameterKey);

        /// <summary>
        /// ResolveAddressees returns only ids, while the WithInfo variants return Addressee objects
        /// for the same step, again by id or by name.
        /// </summary>
        [OperationContract]
        Guid[] ResolveAddressees(Guid templateStepId);

        [OperationContract(Name = "ResolveAddresseesByStepName")]
        Guid[] ResolveAddressees(string templateStepName);

        [OperationContract]
        Addressee[] ResolveAddresseesWithInfo(Guid templateStepId);

        [OperationContract(Name = "ResolveAddresseesByStepNameWithInfo")]
        Addressee[] ResolveAddresseesWithInfo(string templateStepName);

        /// <summary>
        /// Six calendar operations cover a date alone, a date plus a TimeSpan, or a date plus a day
        /// count, each in a plain and a UTC form, with a distinct wire name for each.
        /// </summary>
        [OperationContract]
        DateTime GetCalendarDate(Guid calendarId, DateTime date);

        [OperationContract]
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date);

        [OperationContract(Name="GetCalendarDateFromDateAndSpan")]
        DateTime GetCalendarDate(Guid calendarId, DateTime date, TimeSpan span);

        [OperationContract(Name="GetCalendarDateUTCFromDateAndSpan")]
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, TimeSpan span);

        [OperationContract(Name = "GetCalendarDateFromDateAndDays")]
        DateTime GetCalendarDate(Guid calendarId, DateTime date, int days);

        [OperationContract(Name = "GetCalendarDateUTCFromDateAndDays")]
        DateTime GetCalendarDateUTC(Guid calendarId, DateTime date, int days);

        [OperationContract]
        Guid[] GetUsersByMemberID(Guid memberId);

        [OperationContract]
        Guid[] GetUsersByExtendedProperty(string propertyName, string value);

        /// <summary>
        /// The int overload is exposed as GetUsersByExtendedIntProperty so it doesn't collide with
        /// the string version.
        /// </summary>
        [OperationContract(Name = "GetUsersByExtendedIntProperty")]
        Guid[] GetUsersByExtendedProperty(string propertyName, int value);

        [OperationContract]
        Guid GetUserWithLeastTasks(Guid[] users);

        [OperationContract]
        Guid GetUserWithLeastTasksForTemplate(Guid[] users);

        [OperationContract]
        Dictionary<Guid, int> GetUsersTaskLoad(Guid[] users);

        [OperationContract]
        Dictionary<Guid, int> GetUsersTaskLoadForTemplate(Guid[] users);

        /// <summary>
        /// Attachments can be added from a path or as a name with raw bytes; only the byte overload
        /// is renamed.
        /// </summary>
        [OperationContract]
        void AddAttachment(string path);

        [OperationContract(Name = "AddAttachmentWithContent")]
        void AddAttachment(string name, byte[] content);

        /// <summary>
        /// In this pair the name overload is the renamed one, and the Guid overload keeps the name
        /// ResetFlowCounter.
        /// </summary>
        [OperationContract(Name = "ResetFlowCounterByStepName")]
        void ResetFlowCounter(string flowStepName);

        [OperationContract]
        void ResetFlowCounter(Guid flowStepId);

        [OperationContract]
        byte[] GetAttachmentContent(string name);

        [OperationContract]
        Fennorix.Steps.Configuration.Scripting.Attachment GetAttachment(string name);

        [OperationContract]
        string GetDataSourceItemDescription(Guid dataDomainId, string keyValue);

        /// <summary>
        /// Adds a NameValueCollection of parameters and is exposed as
        /// GetParameterizedDataSourceItemDescription.
        /// </summary>
        [OperationContract(Name="GetParameterizedDataSourceItemDescription")]
        string GetDataSourceItemDescription(Guid dataDomainId, string keyValue, NameValueCollection parameters);

        [OperationContract]
        Guid[] GetFlowRoleMembers(Guid templateRoleId);

        [OperationContract]
        TemplateParameter GetTemplateParameter(Guid parameterId);

        [OperationContract(Name = "GetTemplateParameterByName")]
        TemplateParameter GetTemplateParameter(string parameterName);

        [OperationContract]
        void RenameAttachment(string oldName, string newName);

        [OperationContract]
        Guid GetSecurityMemberID(string memberName, MemberType memberType);

        [OperationContract]
        void FinalizeWaitingStep(Guid templateStepId);

        /// <summary>
        /// As in the other pairs, the id form keeps the default operation name and the name form is
        /// renamed.
        /// </summary>
        [OperationContract(Name = "FinalizeWaitingStepByName")]
        void FinalizeWaitingStep(string templateStepName);
    }
}
