/*
 * An extended property with a list of allowed items. The ExtendedPropertyModel converter creates
 * it when the type field reads List.
 */
using System.Collections.Generic;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ListPropertyModel: Fennorix.BusinessLayer.Models.Configuration.ExtendedPropertyModel
  {
   public  System.Collections.Generic.List<ListItemModel>
      ListItems { get; set; }
  }
 }
