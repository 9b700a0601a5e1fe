/// <summary>
/// Maps a ControlConfiguration XML element onto string properties, one per XML attribute, through
/// XmlSerializer. Every value stays a string, flags and numbers included, so callers parse them.
/// HasEmptyOption and DecimalPositions read the attributes AddEmptyOption and DecimalCount, so
/// renaming the properties leaves the XML unchanged. A missing attribute leaves its property null.
/// </summary>
[System.Xml.Serialization.XmlRoot(ElementName = "ControlConfiguration")]
public class ControlConfigurationResponse
{
    [System.Xml.Serialization.XmlAttribute(AttributeName = "RegularExpression")]
    public string RegularExpression { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "SpecialMode")]
    public string SpecialMode { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "DateCompareOperator")]
    public string DateCompareOperator { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "DateToCompare")]
    public string DateToCompare { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "DisplaySeconds")]
    public string DisplaySeconds { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "IsAmPmFormat")]
    public string IsAmPmFormat { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "AddEmptyOption")]
    public string HasEmptyOption { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "MaxValue")]
    public string MaxValue { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "MinValue")]
    public string MinValue { get; set; }

    [System.Xml.Serialization.XmlAttribute(AttributeName = "DecimalCount")]
    public string DecimalPositions { get; set; }

}
