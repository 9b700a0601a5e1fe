/*
 * Shared enumerations, plus one string-constant class, that the rest of the code uses to name
 * statuses, operations, chart, view and column kinds, tags and other fixed choices. Most enums
 * number their members implicitly from 0 in declaration order, so inserting or reordering members
 * changes every later value; a few pin values explicitly, which fixes them against reordering and
 * leaves gaps or aliases. Several enums repeat a member name from another enum at a different
 * number, so conversion between them has to go by name. The System import supplies the
 * CLSCompliant attribute placed on some enums.
 */
using System;

namespace Fennorix.Common
{
    public enum BotNotificationType
    {
        Queue,
        NServiceBus
    }
    /// <summary>
    /// Enum with the operator for a CAML filter
    /// </summary>
    public enum CamlFilterOperator
    {
        /// <summary>
        /// Any text, number, choice, or lookup, or language-neutral Note field column value is equal to the filter value.
        /// </summary>
        Eq,
        /// <summary>
        /// Any text, number, choice, or lookup, or language-neutral Note field column value is not equal to the filter value.
        /// </summary>
        Neq,
        /// <summary>
        /// Any DateTime, number, or time column value is equal or greater than the filter value.
        /// </summary>
        Geq,
        /// <summary>
        /// Any DateTime, number, or time column value is greater than the filter value.
        /// </summary>
        Gt,
        /// <summary>
        /// Any DateTime, number, or time column value is less than or equal to the filter value.
        /// </summary>
        Leq,
        /// <summary>
        /// Any DateTime, number, or time column value is less than the filter value.
        /// </summary>
        Lt,
        /// <summary>
        /// Any text, number, choice, or lookup, or language-neutral Note field column value begins with the filter value.
        /// </summary>
        BeginsWith,
        /// <summary>
        /// Any text, number, choice, or lookup, or language-neutral Note field column contains the filter value.
        /// </summary>
        Contains,
        /// <summary>
        /// Any text, number, choice, or language-neutral Note field column value is in the supplied filter value.
        /// </summary>
        In,
        /// <summary>
        /// Any text, number, date/time, choice, lookup, url, currency, index or file name field column does not have a value. This operator requires an empty Value element. For example, &lt;IsNull&gt;&lt;FieldRef Name="NoSuchField" /&gt;&lt;/IsNull&gt;.
        /// </summary>
        IsNull,
        /// <summary>
        /// Any text, number, date/time, choice, lookup, url, currency, index or file name field column has a value. This operator requires an empty Value element. For example, &lt;IsNotNull&gt;&lt;FieldRef Name="NoSuchField" /&gt;&lt;/IsNotNull&gt;.
        /// </summary>
        IsNotNull,
        /// <summary>
        /// Any Lookup, User, or LookupMulti field column includes all of the values in the value set that is a child of the filter value. Values are separated with ";#".
        /// </summary>
        Includes,
        /// <summary>
        /// Any Lookup, User, or LookupMulti field column does not include any of the values in the value set that is a child of the filter value. Values are separated with ";#".
        /// </summary>
        NotIncludes
    }
    public enum ChartLabelDisplay
    {
        Wrap,
        Rotate
    }
    public enum ChartRequestType
    {
        GanttChart,
        ActivityChart,
        FlowLoadByStatus,
        FlowLoadByFlag,
        MyManagedTaskLoad,
        UserTaskLoadByStatus,
        PackageUserTaskByStatus,
        PackageFlowTimeDispersion,
        PackageTasksByUser,
        MySubstitutionsTaskLoad,
        MyManagedTaskLoadByTemplate,
        PackageTasksTimeDispersion,
        CustomChart,
        FlowTracking,
        FlowTrackingByStage,
        ActiveFlowsByStage,
        FlowAverageTimeByStage,
        FlowTimeByStageDispersion
    }
    /// <summary>
    /// The first twenty members repeat KpiType's first twenty in the same order, so each shared
    /// name has the same number in both enums, for example Flows is 1 and MyNotifications is 19.
    /// </summary>
    [CLSCompliant(true)]
    public enum ChartType
    {
        TemplatesVersions,
        Flows,
        CurrentTasks,
        Tasks,
        CurrentTasksTo,
        TasksTo,
        Notifications,
        NotificationsTo,
        CurrentActions,
        Actions,
        CurrentActionsTo,
        ActionsTo,
        All,
        MyActions,
        MyCurrentActions,
        MyTasks,
        MyCurrentTasks,
        MyFlows,
        MyTemplatesVersions,
        MyNotifications,
        ActionDoughnutChart,
        ActionTimeline,
        ActionLineChart,
        ActionLoadVsCompletionLineChart,
        TaskDoughnutChart,
        FlowLoadVsCompletionBarChart,
        FlowDiagram,
        ActionTypeSummary,
        ActionLoadVsCompletionBarChart,
        FlowLoadVsCompletionLineChart,
        FlowDistribution,
        FlowLineChart,
        FlowOverview,
        TaskTimeline,
        FlowTypeTimeline,
        FlowDoughnutChart,
        TaskLineChart,
        FlowTypeSummary,
        TaskTypeSummary
    }
    /// <summary>
    /// CheckedOutByMe (5) and CheckoutByMe (9) are separate members with different numbers, so code
    /// testing for the by-me case has to name the one it expects; _Self is an ordinary member with
    /// value 7.
    /// </summary>
    public enum CheckoutStatus
    {
        ReadOnly,
        Unlocked,
        Locked,
        CheckedOut,
        NotCheckedOut,
        CheckedOutByMe,
        CheckedIn,
        _Self,
        None,
        CheckoutByMe
    }
    /// <summary>
    /// Shares its two names with HandlerType at different numbers: SynchronicHandler is 0 here and
    /// 1 there, so a numeric cast between the two enums changes the meaning while a by-name
    /// conversion keeps it.
    /// </summary>
    public enum CodeHandlerType
    {
        SynchronicHandler,
        AsynchronicHandler,
    }
    /// <summary>
    /// Data and Roles take 0 and 1, the same numbers as in TagType and Tag, so for these two
    /// members a numeric cast between the three enums lands on the same name.
    /// </summary>
    public enum ComplexTag
    {
        Data,
        Roles
    }
    public enum ConnectionProtocol
    {
        TCP,
        HTTPS,
        HTTP,
        MessageQueue,
        All
    }
    [CLSCompliant(true)]
    public enum CustomDashboardLayout
    {
        TwoColumns,
        NoColumns
    }
    public enum CustomFormType
    {
        StartEvent,
        UserTask,
        UserNotificationTask,
        FlowEdit,
        FlowForm
    }
    public enum DashboardItemType
    {
        View,
        CustomChart,
        Kpi
    }
    [CLSCompliant(true)]
    public enum DashboardOperation
    {
        View,
        Modify
    }
    /// <summary>
    /// Step, flow, stage and thread events share one numbering here. The four step events take 0 to
    /// 3, matching StepEventType exactly, but FlowStart is 4 here and 0 in FlowEventType, and
    /// FlowResume and FlowPause exist only here, so flow event values must be converted by name.
    /// </summary>
    [CLSCompliant(true)]
    public enum EventType
    {
        StepStart,
        StepNews,
        StepFinalize,
        StepError,
        FlowStart,
        FlowFinalize,
        FlowStatusChange,
        FlowResume,
        FlowPause,
        StageOnTime,
        StageOutOfTime,
        ThreadPause,
        ThreadResume,
        ThreadStart,
        ThreadWait,
        ThreadFork,
        ThreadJoin,
        ThreadFinalize,
        ThreadError,
        ThreadStatusChange,
        Signal
    }
    /// <summary>
    /// Bpmn (3) and BPMN (5) are distinct values; a name comparison that ignores case sees one name
    /// for both while their numbers differ.
    /// </summary>
    public enum ExportFileFormat
    {
        Native,
        BpmnXml,
        Xml,
        Bpmn,
        JSON,
        BPMN
    }
    /// <summary>
    /// The extensions are lowercase and carry no leading dot, so code joining one to a file name
    /// adds the dot itself. Being const, each value is copied into calling assemblies at build
    /// time, so a change here takes effect there only after they are rebuilt.
    /// </summary>
    public class FileExtensions
    {
        public const string Qsl = "qsl";
        public const string Qpa = "qpa";
        public const string Qte = "qte";
        public const string Qve = "qve";
        public const string GZ = "gz";
        public const string Qom = "qom";
        public const string Xml = "xml";
        public const string Xpdl = "xpdl";
        public const string Bpmn = "bpmn";
    }
    /// <summary>
    /// Thread members follow the stage ones directly, so ThreadStart is 5 here against 13 in
    /// EventType.
    /// </summary>
    public enum FlowEventType
    {
        FlowStart,
        FlowFinalize,
        FlowStatusChange,
        StageOnTime,
        StageOutOfTime,
        ThreadStart,
        ThreadWait,
        ThreadFork,
        ThreadJoin,
        ThreadFinalize,
        ThreadError,
        ThreadStatusChange,
    }
    /// <summary>
    /// Declaration order differs from numeric order: ranked by value it is Empty -1, Low 0, Normal
    /// 1, High 2, Urgent 3, so a test such as importance &gt;= High matches High and Urgent, and
    /// Empty sits below every real level.
    /// </summary>
    public enum FlowImportance
    {
        Empty = -1,
        High = 2,
        Normal = 1,
        Low = 0,
        Urgent = 3
    }
    public enum FlowInformationTag
    {
        FlowId,
        FlowCorrelativeId,
        TemplateId,
        VersionId,
        ParentFlowId,
        Name,
        Description,
        StarterUser,
        StartDate,
        Importance,
        Flag,
        Progress
    }
    public enum FlowOperationType
    {
        Pause,
        Resume,
        Finalize,
        Delete
    }
    /// <summary>
    /// Only Unstarted, Paused and Finalized are pinned; the rest count on from the member before
    /// them, so Active is 0, AdminFinalized 9, HasWaitingThread 10 and OnHold 16, leaving 1 to 4, 6
    /// and 7 unused. A member inserted after Finalized renumbers everything below it.
    /// </summary>
    public enum FlowStatus
    {
        Unstarted = -1,
        Active,
        Paused = 5,
        Finalized = 8,
        AdminFinalized,
        HasWaitingThread,
        HasErrorThread,
        Consulted,
        Finished,
        Aborted,
        InProgress,
        OnHold
    }
    public enum FormType
    {
        FlowForm,
        FlowEditForm,
        InletForm
    }
    /// <summary>
    /// Undefined is 0, so a field of this type that was never assigned reads as Undefined.
    /// </summary>
    public enum GatewayBehavior
    {
        Undefined = 0,
        Diverging = 1,
        Converging = 2,
    }
    [CLSCompliant(true)]
    public enum GraphicChartType
    {
        Bubble,
        Doughnut2D,
        Doughnut3D,
        MSArea,
        MSBar2D,
        MSBar3D,
        MSColumn2D,
        MSColumn3D,
        MSLine,
        MSStackedColumn2D,
        Pie2D,
        Pie3D,
        Scatter,
        ScrollArea2D,
        ScrollColumn2D,
        ScrollLine2D,
        ScrollStackedColumn2D,
        StackedArea2D,
        StackedBar2D,
        StackedBar3D,
        StackedColumn2D,
        StackedColumn3D
    }
    [CLSCompliant(true)]
    public enum GraphicKpiType
    {
        Semaphore,
        Gauge,
        Thermometer
    }
    public enum GuestActionType
    {
        StartFlow,
        RespondTask,
        Response,
        ExecuteStep
    }
    /// <summary>
    /// Each mode has two spellings as separate values, SynchronicHandler 1 and Synchronous 4,
    /// AsynchronicHandler 2 and Asynchronous 5, so a check that names only one spelling misses the
    /// other.
    /// </summary>
    [CLSCompliant(true)]
    public enum HandlerType
    {
        InternalNotificationHandler,
        SynchronicHandler,
        AsynchronicHandler,
        ExternalNotificationHandler,
        Synchronous,
        Asynchronous
    }
    /// <summary>
    /// OnPremise (1) and On_Premises (2) are distinct values and each has to be tested on its own.
    /// </summary>
    public enum InstallationType
    {
        Cloud,
        OnPremise,
        On_Premises,
        Managed,
        BPMServer,
        Configuration,
        SaaS
    }
    public enum IntegrationCallType
    {
        MethodCall,
        FieldCall,
        PropertyCall,
        ConstructorCall,
    }
    [CLSCompliant(true)]
    public enum KpiFormulaType
    {
        Aggregation,
        StandardFunction,
        Column,
        Constant,
        Conversion,
    }
    /// <summary>
    /// Values are implicit across the commented groups, so Constant is 0, Minimum 6, Maximum 7, Max
    /// 37 and Min 38; inserting a member inside a group moves every later value, for example one
    /// added after Cast would make Minimum 7. Minimum and Min, Maximum and Max are separate
    /// members.
    /// </summary>
    [CLSCompliant(true)]
    public enum KpiOperation
    {
        //Constant
        Constant,
        SystemColumn,
        ApplicationData,
        TemplateRole,

        //Conversion
        CustomFunction,
        Cast,
        Minimum,
        Maximum,

        //Aggregation
        Sum,
        Average,
        Count,

        //Aritmetic
        Addition,
        Subtraction,
        Division,
        Product,

        //String Manipulation
        Length,
        Substring,
        IndexOf,
        Trim,
        Concatenation,

        //Date Manipulation
        GetDay,
        GetHour,
        GetMinutes,
        GetMonth,
        GetSeconds,
        GetYear,
        DaysBetween,
        HoursBetween,
        MinutesBetween,

        //Boolean Manipulation
        And,
        Or,
        Not,

        //For updates
        GetDate,
        None,
        FormVariableValue,
        CaseVariableValue,
        StepExtraField,
        Max,
        Min
    }
    /// <summary>
    /// After the twenty names shared with ChartType, ActionCount is 20 and TotalActions 36; each
    /// InDays member is its own value, such as AverageTaskDuration 22 against
    /// AverageTaskDurationInDays 23.
    /// </summary>
    [CLSCompliant(true)]
    public enum KpiType
    {
        TemplatesVersions,
        Flows,
        CurrentTasks,
        Tasks,
        CurrentTasksTo,
        TasksTo,
        Notifications,
        NotificationsTo,
        CurrentActions,
        Actions,
        CurrentActionsTo,
        ActionsTo,
        All,
        MyActions,
        MyCurrentActions,
        MyTasks,
        MyCurrentTasks,
        MyFlows,
        MyTemplatesVersions,
        MyNotifications,
        ActionCount,
        ActionDistribution,
        AverageTaskDuration,
        AverageTaskDurationInDays,
        CurrentFlows,
        MaximumTaskDuration,
        MaximumTaskDurationInDays,
        MinimumTaskDuration,
        MinimumTaskDurationInDays,
        ResolvedFlows,
        ResolvedFlowsDistribution,
        ResolvedFlowsDurationInDays,
        ResolvedTasks,
        ResolvedTasksDistribution,
        ResolvedTasksDurationInDays,
        ResolvedTasksTraceDurationInDays,
        TotalActions
    }
    /// <summary>
    /// Every member has an explicit number, and members are grouped by subject rather than by
    /// value: FlowWaitingFor (74) and FlowCurrentStageName (76) sit with the flow columns right
    /// after FlowEndUser (33). Reordering therefore changes no value, but a new member needs a
    /// number of its own, since the compiler accepts a duplicate silently and the two names would
    /// then share one value. The highest number used is 174.
    /// </summary>
    public enum ListColumnType
    {
        //container
        ContainerId = 0,

        //TemplateInfo
        TemplateId = 1,
        TemplateCorrelativeId = 2,
        TemplateName = 3,
        TemplateDescription = 4,
        TemplateTimeCreated = 5,
        TemplateTimeLastModified = 6,
        TemplateCreatedBy = 7,
        TemplateModifiedBy = 8,
        TemplateCheckoutBy = 9,
        TemplateCheckoutDate = 10,
        TemplateOwner = 11,

        //VersionInfo
        TemplateVersionId = 12,
        TemplateVersionName = 13,
        TemplateVersionDescription = 14,
        TemplateVersionTimeCreated = 15,
        TemplateVersionTimeLastModified = 16,
        TemplateVersionCreatedBy = 17,
        TemplateVersionModifiedBy = 18,
        TemplateVersionCheckoutBy = 19,
        TemplateVersionCheckoutDate = 20,
        TemplateVersionOwner = 21,

        //FlowInfo
        FlowId = 22,
        FlowCorrelativeId = 23,
        FlowName = 24,
        FlowDescription = 25,
        FlowStarterUser = 26,
        FlowStartDate = 27,
        FlowImportance = 28,
        FlowFlag = 29,
        FlowProgress = 30,
        FlowStatus = 31,
        FlowEndDate = 32,
        FlowEndUser = 33,
        FlowWaitingFor = 74,
        FlowCurrentStageName = 76,
        FlowCurrentStageStatus = 77,
        FlowCurrentTemplateStageId = 78,
        FlowFinalizedStageId = 79,

        //TaskInfo
        TaskId = 34,
        TaskName = 35,
        TaskDescription = 36,
        TaskStatus = 37,
        TaskSubject = 38,
        TaskTimeStarted = 39,
        TaskTimeEnded = 40,
        TaskAddresseess = 41,
        TaskTemplateStepId = 75,


        //TaskToInfo
        TaskToId = 42,
        TaskToUser = 43,
        TaskToResponse = 44,
        TaskToDispatched = 45,
        TaskToDelivered = 46,
        TaskToReaded = 47,
        TaskToSubject = 48,
        TaskToResponded = 49,
        TaskToRespondedBy = 50,
        TaskToUserId = 64,
        TaskToCheckoutBy = 67,
        TaskToCheckoutDate = 68,
        TaskToWorkQueueId = 69,
        TaskToStatus = 70,
        TaskToProgress = 72,
        TaskToResponseText = 73,
        TaskToReadBy = 80,
        TaskToDeliveredPushNotif = 82,
        TaskToResponses = 84,
        TaskToExternalAddressee = 85,

        //ActionInfo
        ActionId = 51,
        ActionClass = 52,
        ActionTimeFired = 53,
        ActionAddressees = 54,

        //ActionToInfo
        ActionToId = 55,
        ActionToUser = 56,
        ActionToDispatched = 57,
        ActionToDelivered = 58,
        ActionToReaded = 59,
        ActionToSubject = 60,
        ActionToReadBy = 81,
        ActionToDeliveredPushNotification = 83,

        //Custom Columns
        CustomApplicationData = 61,
        CustomTemplateRole = 62,

        //Links
        Url = 63,

        //Advance search
        FlowAttachmentText = 65,
        FlowTextAnywhere = 66,

        UserParticipated = 71,
        WfFlowId = 86,
        WfTasTaskId = 87,
        WfTasAccessingId = 88,
        WfTasTaskToId = 89,
        Status = 90,
        Importance = 91,
        ActionType = 92,
        StepStatus = 93,
        ToStatus = 94,
        StageStatus = 95,
        ProcessApplicationDataColumn = 96,
        ProcessTemplateRoleColumn = 97,
        FlowStepId = 98,
        FlowStepActionId = 99,
        VisibleColumnByName = 100,
        CreationDateTime = 101,
        CreationColumnByName = 102,
        PackageName = 103,
        FlowNumber = 104,
        Age = 105,
        TaskNumber = 106,
        VersionName = 107,
        TaskCreationDateTime = 108,
        ActionsTakenVersion = 109,
        ActionsTakenCreationDateTime = 110,
        ActionTakenVersion = 111,
        ActionTakenCreationDateTime = 112,
        WorkgroupName = 113,
        ActionTakenCreator = 114,
        ActionTakenStepName = 115,
        ResponseDateTime = 116,
        Performer = 117,
        WorkGroups = 118,
        Actors = 119,
        Id = 120,
        State = 121,
        StateUniqueId = 122,
        TaskType = 123,
        TaskHandlerId = 124,
        PackageTemplateId = 125,
        PackageId = 126,
        Name = 127,
        PdfTemplateFilePath = 128,
        Ad = 129,
        Creator = 130,
        LastModification = 131,
        LastModify = 132,
        LastModifyFullname = 133,
        TemplateData = 134,
        Description = 135,
        Created = 136,
        DestinationFlowStepId = 137,
        DestinationFlowId = 138,
        StepToStatus = 139,
        CreationDateRaw = 140,
        Fill6 = 141,
        LockedById = 142,
        LockedBy = 143,
        StepId = 144,
        RelatedInstance = 145,
        RelatedPackageInstance = 146,
        StepTemplateId = 147,
        PackageInstanceTemplateId = 148,
        StepTemplateName = 149,
        NodeType = 150,
        PackageInstanceReferenceId = 151,
        PackageInstanceName = 152,
        PackageInstanceStatus = 153,
        UserName = 154,
        FirstName = 155,
        LastName = 156,
        PackageInstanceTemplateData = 157,
        PackageInstanceTemplateName = 158,
        PackageInstanceSecurityString = 159,
        FlowStepToId = 160,
        FlowStepToViewReference = 161,
        FlowStepToViewId = 162,
        FlowStepToViewVerId = 163,
        Sequence = 164,
        TakenBy = 165,
        CreationDate = 166,
        ModificationDate = 167,
        FlowRef = 168,
        DueDate = 169,
        CheckPoint = 170,
        PackageTitle = 171,
        FlowTitle = 172,
        Check = 173,
        TaskTitle = 174
    }
    /// <summary>
    /// Now is 0 here but 12 in SimpleTag and 14 in Tag, so it converts between them only by name.
    /// </summary>
    public enum MiscelaneousInformationTag
    {
        Now
    }
    public enum NotificationStatus
    {
        Pending,
        Sending,
        Sent,
        Undeliverable
    }
    public enum OrganizationNodeOperation
    {
        CreateItem,
        EditItem,
        DeleteItem,
        ViewItem,
        AuditItem,
        ManageSecurity,
        Undefined,
        Update,
        Create,
        Delete,
        Read,
        Statistics,
        Assign,
        Execute,
        Edit,
        UpdatePermissions
    }
    public enum PackageLinkType
    {
        Custom,
        StartFlow,
        MainDashboard,
        Flows,
        Tasks,
        Notifications,
        MyWorkQueues,
        Views,
        Charts,
        Kpis,
        Dashboards,
        MyFlows,
        MyNotifications,
        MyTasks,
        Folder,
        LinksContainer,
        TasksRespondedByMe,
        MyLinksContainer,
        Filter,
        Divider,
        FlowTemplate,
        SystemDashboard,
        FlowsOverview,
        TasksOverview,
        NotificationsOverview,
        WorkQueues,
        Indicators,
        Links,
        MyLinks,
        Group,
        NotSelected
    }
    /// <summary>
    /// Read (21) and READ (43) are separate values, as are EditItem (1) and Edit (22); all numbers
    /// are implicit, so a member inserted anywhere but the end shifts every later operation value.
    /// </summary>
    public enum PackageOperation
    {
        CreateSubItem,
        EditItem,
        DeleteItem,
        ViewItem,
        AuditItem,
        ManageSecurity,
        ManageViews,
        ManageLinks,
        ManageSidebarMenu,
        ManageFlows,
        ManageWebParts,
        StartFlow,
        RespondTask,
        DelegateTask,
        DrillDown,
        ViewStats,
        ManageCharts,
        ManageKpis,
        ManageCustomDashboards,
        StartFlowAsGuest,
        RespondTaskAsGuest,
        Read,
        Edit,
        Open,
        Respond,
        GetPlayerInfo,
        GetTemplateDiffData,
        FullPermission,
        EditPackage,
        EditTemplate,
        MyTask,
        SendToFlow,
        ReadTemplateConfiguration,
        ReadGraphQuery,
        CreatePublish,
        ManageDashboards,
        EditSystemFlowConfiguration,
        View,
        Run,
        Publish,
        RunAsGuest,
        PublishAsGuest,
        Export,
        READ,
        Update,
        Create,
        Delete,
        AssignSecurity,
        __Owner,
        EditSystemDashboards,
        ManagePersonalPreferences,
        ViewSelfFlow,
        FennorixFlowsAdmin,
        EditCustomizationSettings,
        ViewChart,
        ManageListView,
        ViewKpi,
        ViewDashboard,
        PackageProperties,
        DoOperationToFlowsAndTasks,
        Preview,
        PackageView,
        PackageManage,
        PackageModify,
        PackageDelete,
        PackagePublish,
        CaseContribute,
        CaseOwn,
        FormCaseArchiving
    }
    public enum PackageOperationsCondition
    {
        Any,
        All,
    }
    [CLSCompliant(true)]
    public enum PackageType
    {
        Container,
        Template,
        Version,
        Undefined,
        Form,
        FormVersion,
        Package
    }
    public enum PermissionSourceType
    {
        UserPrivateRole,
        UserRole,
        GroupPrivateRole,
        GroupRole,
        SecurityRoleOfGroup,
        GroupMembership,
        SecurityRoleOfMember,
        Member
    }
    public enum PointOfTime
    {
        Ago,
        FromNow
    }
    public enum PointUsageAggregation
    {
        Day,
        Hour,
        Minute,
        Month
    }
    public enum PushNotificationPreference
    {
        Undefined,
        Accepted,
        Denied,
        BrowserPushNotificationsDisabled
    }
    /// <summary>
    /// Member names are lowercase and differ from FennorixWebTool, so a value of one cannot be
    /// converted to the other by name.
    /// </summary>
    public enum FennorixTool
    {
        qflowwebsite,
        qflowomm,
        qflowbpm,
        qflowbpa,
        qflowbpmweb,
        qflowommweb,
        qflowsamweb,
    }
    public enum FennorixWebTool
    {
        FennorixWebSite,
        FennorixBPMWeb,
        FennorixGARVAVIK,
        FennorixSAMWeb,
        Workflow
    }
    public enum SearchPackageItemLocation
    {
        SinglePackage,
        PackageAncestors,
        EntireSolution
    }
    /// <summary>
    /// A mail sender through an SMTP server is one type, which the engine and the mail steps read as
    /// Email and the system admin site configures as GenericSmtp.
    /// </summary>
    public enum SenderType
    {
        SMTP,
        ExtendedMAPI,
        ExchangeWS,
        FcmPushNotifications,
        Email,
        GenericSmtp = Email,
        /// <summary>
        /// Pinned at 6 so numbering restarts past the alias: left implicit it would follow
        /// GenericSmtp (4) and be 5. SPR and Firebase then count on to 7 and 8, and 5 stays unused.
        /// Converting 4 to text yields Email or GenericSmtp with no guaranteed choice.
        /// </summary>
        ExchangeWebServices = 6,
        SPR,
        Firebase
    }
    /// <summary>
    /// OK is 0 and Ok is 5; they are different values, so code that treats them alike has to cover
    /// both spellings.
    /// </summary>
    public enum ServiceStatus
    {
        OK,
        Warning,
        Error,
        Processing,
        Pending,
        Ok
    }
    /// <summary>
    /// Logout (2) and LogOut (3) are separate values that differ only in letter case.
    /// </summary>
    public enum SessionEventType
    {
        LoginSuccess,
        LoginFail,
        Logout,
        LogOut
    }
    /// <summary>
    /// Holds FlowInformationTag's twelve members in the same order, 0 to 11, then Now as 12, so a
    /// FlowInformationTag value casts to the SimpleTag of the same name.
    /// </summary>
    public enum SimpleTag
    {
        FlowId,
        FlowCorrelativeId,
        TemplateId,
        VersionId,
        ParentFlowId,
        Name,
        Description,
        StarterUser,
        StartDate,
        Importance,
        Flag,
        Progress,
        Now
    }
    public enum StepEventType
    {
        StepStart,
        StepNews,
        StepFinalize,
        StepError,
    }
    /// <summary>
    /// Values are explicit, leaving 5 to 8 unused between StepDelegated and StepFinalized; a member
    /// added after Ended without a number would become 12.
    /// </summary>
    [CLSCompliant(true)]
    public enum StepStatus
    {
        Normal = 0,
        WithReminder = 1,
        WithAlert = 2,
        OutOfTime = 3,
        StepDelegated = 4,
        StepFinalized = 9,
        OnProgress = 10,
        Ended = 11
    }
    /// <summary>
    /// Finalized is 16 rather than 2; existing stored values depend on these exact numbers. A task
    /// in a work queue has one status, which the portal reads as Assigned, the ASMX services as
    /// Waiting and the REST API as Available; who has taken it is kept beside it.
    /// </summary>
    public enum StepToStatus
    {
        Normal = 0,
        Filed = 1,
        Finalized = 16,
        Sended = 17,
        Assigned = 18,
        ResponseSent = 19,
        /// <summary>
        /// Waiting and Available are the same value as Assigned, 18, so converting 18 to text
        /// returns one of the three names with no guaranteed choice, parsing any of them gives 18,
        /// and a switch can hold only one case label for it.
        /// </summary>
        Waiting = Assigned,
        Available = Assigned
    }
    public enum StepToType
    {
        User,
        WorkQueue,
        External,
    }
    /// <summary>
    /// The non-Any values are distinct bits, so they can be OR-combined, for example
    /// UserInteractive | TimedTask gives 3; without a Flags attribute such a combination converts
    /// to text as 3 rather than as member names.
    /// </summary>
    public enum StepType
    {
        Any = 0,
        UserInteractive = 1,
        TimedTask = 2,
        Evaluable = 4,
    }
    public enum SupportedTenantLanguages
    {
        EN,
        ES,
        PT
    }
    /// <summary>
    /// Puts ComplexTag's two members ahead of SimpleTag's names, so every shared name here is two
    /// higher than in SimpleTag: FlowId is 2 here and 0 there, and a numeric cast between the two
    /// lands on a different tag.
    /// </summary>
    public enum Tag
    {
        Data,
        Roles,
        FlowId,
        FlowCorrelativeId,
        TemplateId,
        VersionId,
        ParentFlowId,
        Name,
        Description,
        StarterUser,
        StartDate,
        Importance,
        Flag,
        Progress,
        Now
    }
    public enum TagType
    {
        Data = 0,
        Roles = 1,
        FlowInfo = 2,
        Miscellaneous = 3,
        Parameter = 4
    }
    public enum TaskNotificationRequestType
    {
        Alert,
        Reminder,
        Mail
    }
    public enum TaskResponse
    {
        NotStarted,
        InProgress,
        Finished,
        Cancelled
    }
    /// <summary>
    /// TemplateSteps (0) and Step (13), ApplicationParameter (10) and Parameter (12) are separate
    /// values.
    /// </summary>
    public enum TemplateItemType
    {
        TemplateSteps,
        ApplicationData,
        TemplateRole,
        DataDomain,
        CustomForm,
        SystemIntegration,
        EventHandler,
        Worklet,
        Validation,
        Bot,
        ApplicationParameter,
        Undefined,
        Parameter,
        Step
    }
    /// <summary>
    /// DataBaseConnection (2) and DatabaseConnection (16) differ only in the case of one letter but
    /// are different values, as are Text (0) and TextParameter (14).
    /// </summary>
    [CLSCompliant(true)]
    public enum TemplateParameterType
    {
        Text,
        Password,
        DataBaseConnection,
        WebServiceConnection,
        SharePointConnection,
        SharePointOnlineConnection,
        IntegrationConnection,
        Database,
        WebService,
        SharePoint,
        SharePointOnline,
        BuiltIn,
        bpmInputConnectionParameter,
        Integration,
        TextParameter,
        WebServiceConnectionParameter,
        DatabaseConnection
    }
    [CLSCompliant(true)]
    public enum TemplateRoleMemberRestrictionRule
    {
        None,
        ManagerOf,
        ManagedBy,
        MembersOf,
        VisualizersOf,
        ActuatorsOf,
        AllowLimited
    }
    public enum ThreadOperationType
    {
        RetryThreadExecution,
        StepBack,
        Retry,
        Hold
    }
    /// <summary>
    /// Only Paused and Finalized are pinned: Running to Error take 0 to 4, Stopped follows
    /// Finalized as 10 and WaitingEvents ends at 25, leaving 6 to 8 unused. Waiting (1) and Wait
    /// (14), and Finalized (9), Ended (17), Finished (18) and Completed (24) are all distinct
    /// values.
    /// </summary>
    public enum ThreadStatus
    {
        Running,
        Waiting,
        Fork,
        Join,
        Error,
        Paused = 5,
        Finalized = 9,
        Stopped,
        Pending,
        Failed,
        Executing,
        Wait,
        Active,
        Ready,
        Ended,
        Finished,
        AbortedError,
        Cancelled,
        CheckPointTreatment,
        OnHold,
        OnError,
        Completed,
        WaitingEvents
    }
    [CLSCompliant(true)]
    public enum TimeInfoType
    {
        FixedDate,
        VariableDate,
        TimeSpan,
        VariableTimeSpan,
        Relative,
        Environmentual,
        FixedDateTime,
        Duration,
        DateData,
        NumericData
    }
    /// <summary>
    /// Days (3) and Day (4), Hours (2) and Hour (5) are distinct values, so code mapping a unit to
    /// a length of time must list both spellings to treat them alike.
    /// </summary>
    [CLSCompliant(true)]
    public enum TimeUnit
    {
        Seconds,
        Minutes,
        Hours,
        Days,
        Day,
        Hour
    }

    /// <summary>
    /// Read (5) and READ (10) are different values; a name match that ignores case sees them as one
    /// while their numbers differ.
    /// </summary>
    public enum ToolOperation
    {
        AccessTool,
        AuditItem,
        ManageSecurity,
        ManageConfiguration,
        Designer,
        Read,
        Write,
        WebSite,
        ToolConfiguration,
        Post,
        READ,
        Execute,
        Templates,
        Worklets,
        EditSettings,
        Qops,
        Admin,
        View,
        EditProperties,
        ReadOnly,
        Audit,
        Consultation,
        ChangeToolProperties,
        Open,
        Delete,
        History,
        Update,
        None,
        Add,
        Edit,
        ShowListView,
        EditItems,
        ToolPermissionsManagement,
        Create,
        ViewTools,
        Monitoring,
        Modification
    }
    /// <summary>
    /// All is 0 here but 12 in ChartType and KpiType, and Flows is 2 here against 1 there, so
    /// casting a view number to either of those picks a different member.
    /// </summary>
    [CLSCompliant(true)]
    public enum ViewType
    {
        All,
        TemplatesVersions,
        Flows,
        Tasks,
        TasksTo,
        Notifications,
        NotificationsTo,
        Actions,
        ActionsTo,
        MyTemplatesVersions,
        MyFlows,
        MyTasks,
        MyActions,
        MyNotifications,
        MyRespondedTasks,
        RespondedTasks,
        AllTasks,
        AllTasksTo,
        AllActions,
        AllActionsTo,
        AllMyTasks,
        AllMyActions,
        WorkQueueInbox,
        None,
        Summary,
        ActionDiagram,
        FlowOverview,
        ActionsDashboard,
        FlowsDashboard,
        ProcessOverview,
        TasksDashboard,
        FlowsOverview,
        MyWork,
        TasksOverview,
        TaskDiagram,
        FlowDiagram,
        IndividualAssignment,
        TasksMine,
        RunningFlowsInstances,
        Templates,
        TemplatesMine,
        Instances,
        ViewMyOpenTasks,
        ViewPackageInstanceTasks,
        ViewTemplates,
        ViewMyTemplates,
        ViewPackageInstances
    }
}
