/*
 * Records one extended-property action: the action name, and the security member's ID, name and
 * type. It also holds when it happened, the IP and MAC address, and the property key, text and
 * data type. ListValues carries ListItemModel entries, and IsValidEntry flags whether the entry is
 * valid.
 */
using System;
using System.Collections.Generic;
using Qframework.Common;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ExtendedPropertyLogEntryModel
  {
   public  String ActionName
   { get; set; }

   public  Guid MemberID { get;
   set; }

   public  String MemberName
   { get; set; }

   public  DateTime TimeStamp
   { get; set; }

   public  String IpAddress
   { get; set; }

   public  String MacAddress
   { get; set; }

   public  String Key { get; set; }

   public  String Text
   { get; set; }

   public  Qframework.Common.ExtendedPropertyDataType
      DataType { get; set; }

   public  Qframework.Common.SecurityMemberType
      SecurityMemberType { get; set; }

   public  System.Collections.Generic.List<ListItemModel>
      ListValues { get; set; }

   public  Boolean IsValidEntry
      { get; set; }
  }
}
