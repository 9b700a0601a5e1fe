/*
 * Holds an XML step's settings for four stages, source, validation, transformation and target,
 * each kept as a file name, a data Guid and an IsXxxData flag, plus enable flags for validation
 * and transformation. Every property only stores and returns its field, so nothing here checks the
 * values or chooses between a file and a Guid. Under XmlSerializer the Guids and flags become
 * attributes and the file names become child elements.
 */
namespace Fennorix.Steps.Configuration
{
	using System;
	using System.Xml.Serialization;

	[Serializable]
	public class StepXmlConfig : StepConfigBase
	{
		private string _XmlSourceFile;
		private Guid _XmlSourceDataId;
		/// <summary>
		/// All six flags start false, so validation and transformation are off and every stage's
		/// data flag is clear until it is set.
		/// </summary>
		private bool _IsXmlSourceData=false;
		private bool _XmlEnableValidation=false;
		private string _XmlValidationFile;
		private Guid _XmlValidationDataId;
		private bool _IsXmlValidationData=false;
		private bool _XmlEnableTransformation=false;
		private string _XmlTransformationFile;
		private Guid _XmlTransformationDataId;
		private bool _IsXmlTransformationData=false;
		private string _XmlTargetFile;
		private Guid _XmlTargetDataId;
		private bool _IsXmlTargetData=false;
		/// <summary>
		/// Has no XML attribute, so XmlSerializer writes it as a child element named XmlSourceFile.
		/// </summary>
		public string XmlSourceFile
		{
			get { 
				return _XmlSourceFile;
			}
			set { 
				_XmlSourceFile = value;
			}
		}
		/// <summary>
		/// Serialized as the attribute XmlSourceDataID, so renaming the property keeps stored XML
		/// readable, but changing this string breaks it.
		/// </summary>
		[XmlAttribute("XmlSourceDataID")]
		public Guid XmlSourceDataId
		{
			get { 
				return _XmlSourceDataId;
			}
			set { 
				_XmlSourceDataId = value;
			}
		}
		[XmlAttribute]
		public bool IsXmlSourceData
		{
			get { 
				return _IsXmlSourceData;
			}
			set { 
				_IsXmlSourceData = value;
			}
		}
		[XmlAttribute]
		public bool XmlEnableValidation
		{
			get { 
				return _XmlEnableValidation;
			}
			set { 
				_XmlEnableValidation = value;
			}
		}
		public string XmlValidationFile
		{
			get { 
				return _XmlValidationFile;
			}
			set { 
				_XmlValidationFile = value;
			}
		}
		[XmlAttribute("XmlValidationDataID")]
		public Guid XmlValidationDataId
		{
			get { 
				return _XmlValidationDataId;
			}
			set { 
				_XmlValidationDataId = value;
			}
		}
		[XmlAttribute]
		public bool IsXmlValidationData
		{
			get { 
				return _IsXmlValidationData;
			}
			set { 
				_IsXmlValidationData = value;
			}
		}
		[XmlAttribute]
		public bool XmlEnableTransformation
		{
			get { 
				return _XmlEnableTransformation;
			}
			set { 
				_XmlEnableTransformation = value;
			}
		}
		public string XmlTransformationFile
		{
			get { 
				return _XmlTransformationFile;
			}
			set { 
				_XmlTransformationFile = value;
			}
		}
		/// <summary>
		/// Unlike the other three data ids, this one is written as a child element named
		/// XmlTransformationDataID rather than as an attribute.
		/// </summary>
		[XmlElement("XmlTransformationDataID")]
		public Guid XmlTransformationDataId
		{
			get { 
				return _XmlTransformationDataId;
			}
			set { 
				_XmlTransformationDataId = value;
			}
		}
		[XmlAttribute]
		public bool IsXmlTransformationData
		{
			get { 
				return _IsXmlTransformationData;
			}
			set { 
				_IsXmlTransformationData = value;
			}
		}
		public string XmlTargetFile
		{
			get { 
				return _XmlTargetFile;
			}
			set { 
				_XmlTargetFile = value;
			}
		}
		[XmlAttribute("XmlTargetDataID")]
		public Guid XmlTargetDataId
		{
			get { 
				return _XmlTargetDataId;
			}
			set { 
				_XmlTargetDataId = value;
			}
		}
		[XmlAttribute]
		public bool IsXmlTargetData
		{
			get { 
				return _IsXmlTargetData;
			}
			set { 
				_IsXmlTargetData = value;
			}
		}
	}
}
