/*
 * Holds the shared named value sets used across the framework, plus one class of string constants
 * naming data providers. Only DataSourceType.None has an explicit number, so every other member
 * counts up from zero in written order, and the first member of each enum is its default value.
 * Inserting or reordering members changes the integer behind each later member. XmlSerializer
 * writes enums by member name unless an XmlEnum attribute overrides it. The CLSCompliant attribute
 * marks some enums as usable from any CLS-compliant language.
 */
using System;
using System.Xml.Serialization;

namespace Qframework.Common
{

	#region AggregateFunction
	/// <summary>
	/// Distinct is 0, so an unset AggregateFunction means Distinct rather than no aggregate.
	/// </summary>
	public enum AggregateFunction
	{
		Distinct,
		Count,
		Sum,
		Average,
		Minimum,
		Maximum
	}
	#endregion

	#region AttachAccess
	/// <summary>
	/// Values run 0 to 5 as written: None 0, ListOnly 1, ReadOnly 2, Editor 3, FullControl 4, READ
	/// 5. READ is a member separate from ReadOnly, and an unset field holds None.
	/// </summary>
	[CLSCompliant(true)]
	public enum AttachAccess
	{
		None,
		ListOnly,
		ReadOnly,
		Editor,
		FullControl,
		READ
	}
	#endregion

	public enum CacheType
	{
		Default,
		Redis
	}

	#region ClientScriptLanguage
	[CLSCompliant(true)]
	public enum ClientScriptLanguage
	{
		/// <summary>
		/// XmlSerializer writes and reads this member as the text Javascript, not as its name
		/// JavaScript; VBScript and C keep their member names in XML.
		/// </summary>
		[XmlEnum("Javascript")] JavaScript,
		VBScript,
		C
	}
	#endregion

	#region ConnectionMethod
	public enum ConnectionMethod
	{
		Remoting,
		WebServices,
		MessageQueue,
		RESTWebServices,
		WCF,
		ClassicWS
	}
	#endregion

	#region ControlType
	[CLSCompliant(true)]
	public enum ControlType
	{
		TextBox,
		TextArea,
		ComboBox,
		RadioButton,
		CommandButton,
		CheckBox,
		Label,
		DatePicker,
		Hyperlink,
		RichTextBox,
		TextBoxAutoComplete,
		Lookup,
		ItemSelector,
		MemberSelector,
		CheckBoxList,
		TimePicker,
		DateTimePicker,
		Document,
		Date,
		EntityBrowser,
		SearchControl,
		List,
		ListBox,
		Combo,
		Autocomplete,
		Grid,
		RichTextArea,
		DateTimeFieldDateOnly,
		DropDown,
		LookUp,
		LU,
		Boolean,
		Radio,
		HTML,
		Image,
		Wysiwyg,
		MultiSelect,
		File,
		DateOnlyPicker
	}
	#endregion

	#region CrudOperation
	public enum CrudOperation
	{
		Create,
		Read,
		Update,
		Delete
	}
	#endregion

	#region DataProviderInvariants
	/// <summary>
	/// Holds provider invariant names of the kind passed to DbProviderFactories.GetFactory. Each
	/// string is const, so it is copied into calling assemblies at compile time, and a changed
	/// value reaches a caller only after that caller is rebuilt.
	/// </summary>
	public sealed class DataProviderInvariants
	{
		public const string SqlServer = "System.Data.SqlClient";
		public const string Oracle = "System.Data.OracleClient";
		public const string Odp = "Oracle.DataAccess.Client";
		public const string Odcb = "System.Data.Odbc";
		public const string OleDB = "System.Data.OleDb";
	}
	#endregion

	#region DataSourceType
	[CLSCompliant(true)]
	public enum DataSourceType
	{
		Database,
		WebService,
		List,
		SharePointList,
		RestWebService,
		SharePointOnlineList,
		/// <summary>
		/// The explicit 10 breaks the sequence. Database to SharePointOnlineList are 0 to 5, no
		/// member uses 6 to 9, and each member after None counts on from it, so DomainList is 11
		/// and SharePointOnlineListDataSource is 16. Casting an unlisted number such as 7 still
		/// yields a DataSourceType value, just one with no name.
		/// </summary>
		None = 10,
		DomainList,
		SharePoint,
		SharePointOnline,
		RestWebServiceDataSource,
		SharePointListDataSource,
		SharePointOnlineListDataSource
	}
	#endregion

	#region DateCompareOperator
	public enum DateCompareOperator
	{
		None,
		Greater,
		GreaterOrEqual,
		LesserOrEqual,
		Lesser
	}
	#endregion

	#region DatePart
	public enum DatePart
	{
		Years,
		Months,
		Days,
		Hours,
		Minutes,
		Seconds
	}
	#endregion

	#region DirectoryServicesType
	public enum DirectoryServicesType
	{
		NTDomain,
		ActiveDirectory,
		Ldap,
		OAuth,
		AzureActiveDirectory,
		Fennorix,
		FennorixAuth,
		Microsoft,
		GoogleActiveDirectory,
		/// <summary>
		/// LDAP is its own member with value 9, apart from Ldap at 2. The two names differ only in
		/// letter case, so case-sensitive parsing of the text tells them apart.
		/// </summary>
		LDAP,
		GoogleDirectory,
		Local
	}
	#endregion

	#region DomainDataType
	public enum DomainDataType
	{
		String,
		Decimal,
		Boolean,
		DateTime,
		Guid,
		FullText,
		Time,
		Integer,
		Date,
		Bool,
		Number,
		Text,
		File,
		PersistentFile
	}
	#endregion

	#region EditActions
	public enum EditActions
	{
		StartFlow,
		EditFlow,
		UpdateEditFlow,
		RespondTask,
		StepBack,
		RetryExecution,
		StepExecution,
		Delegate,
		BotJob,
		Unknown,
		Formula,
		Script,
		RoleResponse
	}
	#endregion

	#region ExchangeVersion
	public enum ExchangeVersion
	{
		Exchange2007_SP1,
		Exchange2010,
		Exchange2010_SP1,
		Exchange2010_SP2,
		Exchange2013,
		Exchange2013_SP1,
	}
	#endregion

	#region ExtendedItemScope
	/// <summary>
	/// None is the last member with value 8, while the default value is Missing at 0.
	/// </summary>
	[CLSCompliant(true)]
	public enum ExtendedItemScope
	{
		Missing,
		Hidden,
		HiddenEditable,
		ReadOnly,
		ReadOnlyEditable,
		Editable,
		Required,
		EditForm,
		None
	}
	#endregion

	#region ExtendedPropertyDataType
	public enum ExtendedPropertyDataType
	{
		String,
		Int,
		DateTime,
		Boolean,
		SecurityMember,
		ItemList,
		Bool,
		Text,
		Date,
		List,
		Number
	}
	#endregion

	#region FilterExpressionType
	[CLSCompliant(true)]
	public enum FilterExpressionType
	{
		Simple,
		And,
		Or,
		Not
	}
	#endregion

	#region GuestUserPolicy
	/// <summary>
	/// Deny is 0, so an uninitialized GuestUserPolicy field denies by default.
	/// </summary>
	public enum GuestUserPolicy
	{
		Deny,
		Allow,
		Require,
		AllowGuestUser,
		AllowEndingTask,
		Basic,
		TenantAware,
		FailIfNotAuthenticated,
		AlwaysRequired
	}
	#endregion

	#region HttpMethod
	public enum HttpMethod
	{
		GET,
		POST,
		PUT,
		DELETE
	}
	#endregion

	#region ItemHorizontalAlign
	[CLSCompliant(true)]
	public enum ItemHorizontalAlign
	{
		NotSet,
		Left,
		Center,
		Right,
		Justify
	}
	#endregion

	#region ItemScope
	/// <summary>
	/// No Flags attribute is applied. The 70 members are plain sequential values from Missing at 0
	/// to Columns6 at 69, not bits meant to be combined; All, for instance, is just 10.
	/// </summary>
	[CLSCompliant(true)]
	public enum ItemScope
	{
		Missing,
		Hidden,
		ReadOnly,
		Editable,
		Required,
		Public,
		System,
		Instance,
		Create,
		Edit,
		All,
		View,
		NotForPropertiesEditor,
		Admin,
		NotForCustomFormEditor,
		OnlyForPropertiesEditor,
		VersionLevel,
		NonVersionLevel,
		SolutionLevel,
		Design,
		Template,
		GeneralInfo,
		ViewModeOnly,
		EditOnly,
		MultiEdit,
		AvoResource,
		TemplateShape,
		Private,
		Mandatory,
		Optional,
		Selectable,
		None,
		FormAndList,
		Form,
		Read,
		Instantiation,
		Property,
		Execution,
		Write,
		Row,
		/// <summary>
		/// allForReadOnly, onlyForReadOnly, all and readOnly are new values 40 to 43, not aliases
		/// of All or ReadOnly; Readonly further down is 65.
		/// </summary>
		allForReadOnly,
		onlyForReadOnly,
		all,
		readOnly,
		Runtime,
		DesignReadOnly,
		Default,
		Header,
		Edition,
		Transaction,
		Tab,
		Group,
		Panel,
		Custom,
		Collapsed,
		SimpleEdit,
		New,
		List,
		NotVisible,
		InDetail,
		InDetailAndEdit,
		Writeable,
		ReadWrite,
		FirstChild,
		MiddleChild,
		Readonly,
		Node,
		Groups,
		Columns3,
		Columns6
	}
	#endregion

	#region ItemStatus
	/// <summary>
	/// Modified is 0, so it is the default of an unset ItemStatus, ahead of Unspecified at 4 and
	/// None at 5.
	/// </summary>
	public enum ItemStatus
	{
		Modified,
		Unmodified,
		New,
		Deleted,
		Unspecified,
		None,
		Fetched,
		Done,
		Updated,
		Active,
		ToCreate,
		Created,
		Changed,
		Unchanged,
		OldInvalid,
		OldValid
	}
	#endregion

	#region LdapAuthenticationType
	public enum LdapAuthenticationType
	{
		Anonymous,
		Basic,
		Negotiate,
		Ntlm,
		Digest,
		Sicily,
		Dpa,
		Msn,
		External,
		Kerberos
	}
	#endregion

	#region ListFilterOperator
	[CLSCompliant(true)]
	public enum ListFilterOperator
	{
		Equals,
		NotEquals,
		Greater,
		GreaterOrEqual,
		Lesser,
		LesserOrEqual,
		NotContains,
		Contains,
		StartsWith,
		NotStartsWith,
		EndsWith,
		NotEndsWith,
		Between,
		NotBetween,
		In,
		NotIn,
		IsNull,
		IsNotNull,
		Equal,
		TextContains,
		Like,
		EqualsAny,
		EqualTo,
		Different,
		Null
	}
	#endregion

	#region MailFormat
	public enum MailFormat
	{
		Text,
		HtmlLink,
		HtmlFrame,
		Xml
	}
	#endregion

	#region MoveDirection
	public enum MoveDirection
	{
		Up,
		Down
	}
	#endregion

	#region ProductLicenseType
	public enum ProductLicenseType
	{
		Standard,
		Enterprise,
		Corporate,
		CorporateStandard,
		CloudStandard
	}
	#endregion

	#region PushNotificationServiceType
	public enum PushNotificationServiceType
	{
		/// <summary>
		/// Fcm is the only member, so it is also value 0 and the default.
		/// </summary>
		Fcm
	}
	#endregion

	#region ScriptingLanguage
	public enum ScriptingLanguage
	{
		CSharp,
		VB,
		NotSpecified
	}
	#endregion

	#region SignatureType
	public enum SignatureType
	{
		Internal,
		X509Unicode,
		X509Firefox,
		X509
	}
	#endregion

	#region SortDirection
	[CLSCompliant(true)]
	public enum SortDirection
	{
		/// <summary>
		/// Ascending 0 and Descending 1 come first. Ascendant 2, Descendant 3 and Asc 4 are further
		/// distinct values, so a test for Descending does not match Descendant.
		/// </summary>
		Ascending,
		Descending,
		Ascendant,
		Descendant,
		Asc
	}
	#endregion

	#region StageStatus
	[CLSCompliant(true)]
	public enum StageStatus
	{
		SlackTime,
		OnTime,
		Delayed,
		Late,
		LateExcess,
		Pending
	}
	#endregion

	#region SystemColumnType
	public enum SystemColumnType
	{
		Date,
		Text,
		FullText,
		Guid,
		User,
		Number,
		Percentage,
		Boolean,
		Enumeration,
		Node,
		Flow,
		List,
		Number64,
		DateTime,
		File,
		LargeText,
		LargeTextAndDescription
	}
	#endregion

	#region SystemParameterDataType
	public enum SystemParameterDataType
	{
		String,
		Int,
		Boolean,
		FileUploader,
		ComboBox,
		Bool,
		Float,
		File,
		List
	}
	#endregion

	#region TemplateRoleMemberType
	[CLSCompliant(true)]
	public enum TemplateRoleMemberType
	{
		User,
		Group,
		TemplateRole,
		SystemRole,
		WorkQueue,
		OrganizationNode,
		Role
	}
	#endregion

	#region TemplateRoleRule
	[CLSCompliant(true)]
	public enum TemplateRoleRule
	{
		None,
		ManagerOf,
		ManagedBy,
		WithLeastTasks,
		WithLeastTasksForTemplate,
		DirectManager,
		RoundRobin,
		All
	}
	#endregion

	#region TemplateStepAddresseeType
	public enum TemplateStepAddresseeType
	{
		TemplateRole,
		TemplateData,
		TemplateParameter,
		Email,
	}
	#endregion

	#region TenantType
	public enum TenantType
	{
		Local,
		ExternalDB,
		Internal
	}
	#endregion

	#region TextBoxSpecialMode
	public enum TextBoxSpecialMode
	{
		None,
		Email,
		Phone,
		Number,
		Password,
		PasswordToggle
	}
	#endregion

	#region TraceLevel
	/// <summary>
	/// Numbered in the written order, so Verbose is 3, Warning 4 and Debug 5. Any numeric
	/// comparison of levels follows this order.
	/// </summary>
	public enum TraceLevel
	{
		None,
		Exceptions,
		Info,
		Verbose,
		Warning,
		Debug
	}
	#endregion

	#region VariableUserFilterOption
	public enum VariableUserFilterOption
	{
		CurrentUser,
		ManagedByCurrentUser,
		CurrentUserAndManaged,
		SubstitutedByCurrentUser,
		CurrentUserAndSubstituted,
		Creator
	}
	#endregion

	#region ViewScope
	public enum ViewScope
	{
		All,
		SharedViews,
		PersonalViews,
		Public,
		Private
	}
	#endregion

	#region WorkQueueOperation
	public enum WorkQueueOperation
	{
		Visualize,
		Actuate,
		Sign,
		Use,
		View,
		Manage
	}
	#endregion

	#region XmlLicenseType
	public enum XmlLicenseType
	{
		License,
		OnPremiseLicense,
		CloudLicense
	}
	#endregion
}
