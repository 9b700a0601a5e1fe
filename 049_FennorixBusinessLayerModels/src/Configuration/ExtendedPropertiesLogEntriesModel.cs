/*
 * Wraps a list of extended-property log entries with a flag recording whether their count was
 * valid.
 */
using System;
using System.Collections.Generic;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ExtendedPropertiesLogEntriesModel
  {
   public  System.Collections.Generic.List<ExtendedPropertyLogEntryModel>
      LogEntries { get; set; }

   public  Boolean IsValidLogEntriesCount
      { get; set; }
  }
}
