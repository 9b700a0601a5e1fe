/*
 * Firebase Cloud Messaging sender settings: app, project and sender IDs, auth domain, web API key
 * and a server configuration string. Unlike the Exchange and MAPI models, it overrides no password
 * hooks.
 */
using System;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class FcmPushNotificationConfigurationModel: Fennorix.BusinessLayer.Models.Configuration.SenderConfigurationModel
  {
   public  String AppId { get; set; }

   public  String AuthDomain { get; set; }

   public  String MessagingSenderId { get; set; }

   public  String ProjectId { get; set; }

   public  String ServerConfiguration { get; set; }

   public  String WebAPIKey { get; set; }
  }
 }
