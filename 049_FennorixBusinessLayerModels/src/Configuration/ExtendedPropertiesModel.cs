/*
 * Holds extended property definitions in three separate lists for nodes, groups and users. Through
 * the ExtendedPropertyModel converter, any entry can be a ListPropertyModel.
 */
using System.Collections.Generic;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ExtendedPropertiesModel
  {
   public  System.Collections.Generic.List<ExtendedPropertyModel>
      NodeProperties { get; set; }

   public  System.Collections.Generic.List<ExtendedPropertyModel>
      GroupProperties { get; set; }

   public  System.Collections.Generic.List<ExtendedPropertyModel>
      UserProperties { get; set; }
  }
}
