/*
 * Links one web service parameter, given by name, type and array flag, to a data item given by
 * name and Guid, serialized under the root ParameterMapping.
 */
namespace Fennorix.Steps.Configuration
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using Fennorix.BusinessLayer.Messages.Steps;
	using Fennorix.DataSource.Configuration;
	using Qframework.Common;

	[Serializable]
	[XmlRoot("ParameterMapping")]
	public class WebServiceParameterMapping
	{
		private string _ParameterName;
		private string _ParameterType;
		private bool _IsArray;
		private string _DataName;
		private Guid _DataId;

		/// <summary>
		/// IsArray and ParameterType are attributes, while ParameterName and DataName have no XML
		/// attribute and become child elements.
		/// </summary>
		[XmlAttribute]
		public bool IsArray
		{
			get { 
				return _IsArray;
			}
			set { 
				_IsArray = value;
			}
		}

		public string ParameterName
		{
			get { 
				return _ParameterName;
			}
			set { 
				_ParameterName = value;
			}
		}

		[XmlAttribute]
		public string ParameterType
		{
			get { 
				return _ParameterType;
			}
			set { 
				_ParameterType = value;
			}
		}

		public string DataName
		{
			get { 
				return _DataName;
			}
			set { 
				_DataName = value;
			}
		}

		/// <summary>
		/// Written as the attribute DataGuid rather than DataId, so stored XML depends on that
		/// string.
		/// </summary>
		[XmlAttribute("DataGuid")]
		public Guid DataId
		{
			get { 
				return _DataId;
			}
			set { 
				_DataId = value;
			}
		}
	}
}
