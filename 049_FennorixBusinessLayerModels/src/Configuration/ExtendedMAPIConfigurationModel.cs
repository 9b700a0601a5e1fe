/*
 * Extended MAPI sender settings whose ProfilePassword is the value behind the base class's
 * password hooks.
 */
using System;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ExtendedMAPIConfigurationModel: SenderConfigurationModel
  {
   public  String Mailbox
   { get; set; }

   public  String
   MessageClass { get; set; }

   public  String
   ProfileName { get; set; }

   public  String
   ProfilePassword { get; set; }

   public  String
   ServerName { get; set; }

         /// <summary>
         /// True only when ProfileName is set and ProfilePassword is null or empty. For example,
         /// profile "Ops" with a null password gives true, and no profile name always gives false.
         /// </summary>
         public override Boolean NeedsToRetrieveStoredPassword()
         {
             return !(String.IsNullOrEmpty(ProfileName)) && String.IsNullOrEmpty(ProfilePassword);
         }

         public override String GetSenderConfigurationPassword()
         {
             return ProfilePassword;
         }

         public override void SetSenderConfigurationPassword(String password)
         {
             this.ProfilePassword = password;
         }
      }
 }
