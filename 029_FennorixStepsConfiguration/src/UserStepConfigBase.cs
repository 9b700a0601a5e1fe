/*
 * Abstract base for configurations of steps that need a user. It holds the scoping maps for roles
 * and data (keyed by Guid) and for lines and ordered groups (keyed by string), along with
 * attachment and comment settings, validation Guids, addressees and a custom form id. Almost every
 * property is XmlIgnore, so XmlSerializer writes only HelpText, RequiresSignature and
 * SendsNotifications from this level. Setters accept any value, including null.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	using Fennorix.BusinessLayer.Messages.Steps;

	using Fennorix.Steps.Configuration.Interfaces;
	using Fennorix.Steps.Configuration.ItemConfiguration;
	using Qframework.Common.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using Fennorix.BusinessLayer.Messages.Templates;
	/// <summary>
	/// Defines an step that involves user intervention
	/// </summary>
	[Serializable]
	public abstract class UserStepConfigBase : StepConfigBase, IUserStepConfig, IScopedConfig
	{
		private Guid _CustomFormID;
		/// <summary>
		/// Starts empty rather than null, so callers can add entries at once unless a setter has
		/// replaced the dictionary.
		/// </summary>
		private XmlSerializableDictionary<Guid, ScopedItem> _RolesScope = new XmlSerializableDictionary<Guid, ScopedItem>();
		private XmlSerializableDictionary<Guid, ScopedItem> _DataScope = new XmlSerializableDictionary<Guid, ScopedItem>();
		private XmlSerializableDictionary<string, LineConfig> _LineScope = new XmlSerializableDictionary<string, LineConfig>();
		private XmlSerializableDictionary<string, OrderedGroupConfig> _OrderedGroups = new XmlSerializableDictionary<string, OrderedGroupConfig>();
		private AttachmentsConfig _AttachmentsConfiguration = new AttachmentsConfig();
		/// <summary>
		/// The only reference field here without an initializer, so CommentsConfiguration is null
		/// until it is assigned.
		/// </summary>
		private CommentsConfig _CommentsConfiguration;
		private List<Guid> _Validations = new List<Guid>();
		private List<TemplateStepAddresseeMessage> _Addressees = new List<TemplateStepAddresseeMessage>();

		protected UserStepConfigBase()
			{}

		/// <summary>
		/// XmlSerializer skips this, but the class is [Serializable], so field-based serializers
		/// still include _RolesScope.
		/// </summary>
		[XmlIgnore]
		public XmlSerializableDictionary<Guid, ScopedItem> RolesScope
		{
			get { 
				return _RolesScope;
			}
			set { 
				_RolesScope = value;
			}
		}

		[XmlIgnore]
		public XmlSerializableDictionary<Guid, ScopedItem> DataScope
		{
			get { 
				return _DataScope;
			}
			set { 
				_DataScope = value;
			}
		}

		/// <summary>
		/// Gets or sets the scoped properties in lines
		/// </summary>
		[XmlIgnore]
		public XmlSerializableDictionary<string, LineConfig> LineScope
		{
			get { 
				return _LineScope;
			}
			set { 
				_LineScope = value;
			}
		}

		/// <summary>
		/// Gets or sets the scoped properties in ordered groups
		/// </summary>
		[XmlIgnore]
		public XmlSerializableDictionary<string, OrderedGroupConfig> OrderedGroups
		{
			get { 
				return _OrderedGroups;
			}
			set { 
				_OrderedGroups = value;
			}
		}

		[XmlIgnore]
		public AttachmentsConfig AttachmentsConfiguration
		{
			get { 
				return _AttachmentsConfiguration;
			}
			set { 
				_AttachmentsConfiguration = value;
			}
		}

		[XmlIgnore]
		public CommentsConfig CommentsConfiguration
		{
			get { 
				return _CommentsConfiguration;
			}
			set { 
				_CommentsConfiguration = value;
			}
		}

		[XmlIgnore]
		public List<TemplateStepAddresseeMessage> Addressees
		{
			get { 
				return _Addressees;
			}
			set { 
				_Addressees = value;
			}
		}

		[XmlIgnore]
		public Guid CustomFormId
		{
			get { 
				return _CustomFormID;
			}
			set { 
				_CustomFormID = value;
			}
		}

		/// <summary>
		/// Exposes the _Validations field under a different name, and the list holds only Guids.
		/// </summary>
		[XmlIgnore]
		public List<Guid> ValidationMappings
		{
			get { 
				return _Validations;
			}
			set { 
				_Validations = value;
			}
		}

		/// <summary>
		/// One of three members without XmlIgnore: HelpText becomes a child element, while the two
		/// flags below become attributes.
		/// </summary>
		public string HelpText { get; set; }

		[XmlAttribute]
		public bool RequiresSignature { get; set; }

		[XmlAttribute]
		public bool SendsNotifications { get; set; }
	}
}
