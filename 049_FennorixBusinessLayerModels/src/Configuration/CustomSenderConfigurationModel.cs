/*
 * Pairs a sender's ID, type and enabled flag with the settings object for that sender.
 */
using System;
using Fennorix.Common;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class CustomSenderConfigurationModel
  {
   public 
   Guid SenderId { get; set; }

   public 
   SenderType Type { get; set; }

   public 
   Boolean Enabled { get; set; }

   public  SenderConfigurationModel Configuration { get; set; }
  }
}
