namespace Fennorix.Steps.Configuration
{
	using System;

	using Fennorix.Common;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using Fennorix.BusinessLayer.Messages.Templates;

	/// <summary>
	/// This class represents an action to launch timed with mapping info
	/// </summary>
	[Serializable]
	public class TimedActionInfo
	{
		private Guid _Id;
		private ActionType _ActionType;
		/// <summary>
		/// Created eagerly so a new instance never has a null TimeInfo. A setter or deserializer
		/// can still assign null.
		/// </summary>
		private Steps.Configuration.TimeInfo _TimeInfo = new TimeInfo();
		/// <summary>
		/// Starts as an empty list. XmlSerializer adds deserialized items to this existing list.
		/// </summary>
		private System.Collections.Generic.List<Fennorix.BusinessLayer.Messages.Templates.TemplateRoleMemberMessage> _Addressees = new System.Collections.Generic.List<TemplateRoleMemberMessage>();

		public TimedActionInfo()
		{
		}

		/// <summary>
		/// Stored as the XML attribute "ID". Renaming it breaks existing data.
		/// </summary>
		[XmlAttribute("ID")]
		public Guid Id
		{
			get { 
				return _Id;
			}
			set { 
				_Id = value;
			}
		}

		[XmlAttribute]
		public ActionType ActionType
		{
			get { 
				return _ActionType;
			}
			set { 
				_ActionType = value;
			}
		}

		/// <summary>
		/// Gets or sets the info related with time, date, etc
		/// </summary>
		/// <value>The time info type.</value>
		public TimeInfo TimeInfo
		{
			get { 
				return _TimeInfo;
			}
			set { 
				_TimeInfo = value;
			}
		}

		public List<TemplateRoleMemberMessage> Addressees
		{
			get { 
				return _Addressees;
			}
			set { 
				_Addressees = value;
			}
		}
	}
}
