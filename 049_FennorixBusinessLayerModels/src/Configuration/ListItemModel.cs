/*
 * A key and display-text pair. ToString returns Text, so a null Text yields null.
 */
using System;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  public  class ListItemModel
  {
   public  String Key { get; set; }

   public  String Text { get; set; }

         public override string ToString()
         {
             return Text;
         }
      }
 }
