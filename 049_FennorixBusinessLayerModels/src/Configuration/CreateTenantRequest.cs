/*
 * Request data for creating a tenant: the tenant model, the first administrator account, server
 * and directory names, and the language, protocol, domain type and time zone to use.
 */
using System;
using Newtonsoft.Json;
using Fennorix.Common;
using Qframework.Common;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class CreateTenantRequest
  {
   public  TenantModel Tenant { get; set; }

   public  String AdminUserName { get; set; }

   public  String AdminLoginName { get; set; }

   public  String AdminEmail { get; set; }

   public  String NetBiosName { get; set; }

   public  String WebServerName { get; set; }

   public String OrganizationName { get; set; }

   public  String VirtualDirectoryName { get; set; }

   /// <summary>
   /// Json.NET reads and writes this as the enum member name, not its integer value.
   /// </summary>
   [ Newtonsoft.Json.JsonConverter ( typeof ( Newtonsoft.Json.Converters.StringEnumConverter
   ) ) ] public  SupportedTenantLanguages Language { get; set; }

   public  String Protocol { get; set; }

   [ Newtonsoft.Json.JsonConverter ( typeof ( Newtonsoft.Json.Converters.StringEnumConverter
   ) ) ] public  Qframework.Common.DirectoryServicesType DomainType { get; set; }

   public  String TimeZone { get; set; }
  }
}
