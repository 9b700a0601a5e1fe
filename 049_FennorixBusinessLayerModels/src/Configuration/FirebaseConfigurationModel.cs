/*
 * Firebase client settings that, unlike the FCM sender model, have no sender base class or server
 * configuration.
 */
using System;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class FirebaseConfigurationModel
  {
   public  String ProjectId
   { get; set; }

   public  String WebApiKey
   { get; set; }

   public  String AuthDomain
   { get; set; }

   public  String
   MessagingSenderId { get; set; }

   public  String AppId { get; set; }
  }
}
