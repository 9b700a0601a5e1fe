/*
 * One extended security member property: key, display text, member type code and value data type.
 */
using Qframework.Common;
using System;

[Serializable]
public class DatabaseSecurityMemberProperty {
    public string Key { get; set; }
    public string Text { get; set; }
    public string Type { get; set; }
    public ExtendedPropertyDataType DataType { get; set; }
}
