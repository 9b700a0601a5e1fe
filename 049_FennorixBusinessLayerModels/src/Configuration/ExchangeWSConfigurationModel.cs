/*
 * Exchange Web Services sender settings that override the SenderConfigurationModel password hooks,
 * with Password as the value those hooks read and write.
 */
using System;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ExchangeWSConfigurationModel: Fennorix.BusinessLayer.Models.Configuration.SenderConfigurationModel
  {
   public  String
   ExchangeVersion { get; set; }

   public  String
   MessageClass { get; set; }

   public  String Password
   { get; set; }

   public  String SystemEmail
   { get; set; }

   public  String UserName
   { get; set; }

   public  String Url { get; set; }

         /// <summary>
         /// True only when a user name is set but Password is null or empty. For example, UserName
         /// "svc" with Password "" gives true, and an empty UserName gives false whatever the
         /// password.
         /// </summary>
         public override Boolean NeedsToRetrieveStoredPassword()
         {
             return !(String.IsNullOrEmpty(UserName)) && String.IsNullOrEmpty(Password);
         }

         public override String GetSenderConfigurationPassword()
         {
             return Password;
         }

         public override void SetSenderConfigurationPassword(String password)
         {
             this.Password = password;
         }
      }
 }
