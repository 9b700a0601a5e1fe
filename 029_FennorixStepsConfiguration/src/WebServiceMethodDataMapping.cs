/*
 * Pairs a web service method name with its parameter mappings, serialized under the XML root
 * MethodDataMapping.
 */
namespace Fennorix.Steps.Configuration
{
	using System;
	using System.Xml.Serialization;
	using Fennorix.BusinessLayer.Messages.Steps;
	using System.Collections.Generic;
	using Fennorix.DataSource.Configuration;
	using Qframework.Common;

	[Serializable]
	[XmlRoot("MethodDataMapping")]
	public class WebServiceMethodDataMapping
	{
		private string _Name;
		/// <summary>
		/// Has no initializer, so ParameterMapping is null until it is set.
		/// </summary>
		private List<WebServiceParameterMapping> _ParameterMapping;

		public string Name
		{
			get { 
				return _Name;
			}
			set { 
				_Name = value;
			}
		}

		/// <summary>
		/// The array and its items share the name ParameterMapping, so each item element nests
		/// inside a ParameterMapping wrapper.
		/// </summary>
		[XmlArrayItem("ParameterMapping")]
		[XmlArray("ParameterMapping")]
		public List<WebServiceParameterMapping> ParameterMapping
		{
			get { 
				return _ParameterMapping;
			}
			set { 
				_ParameterMapping = value;
			}
		}
	}
}
