/*
 * A keyed extended property with display text and a data type. Its Json.NET converter chooses the
 * concrete class while deserializing, so list-typed properties come back as ListPropertyModel.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.BusinessLayer.Models;
using Fennorix.BusinessLayer.Models.Converters;
using Qframework.Common;
namespace Fennorix.BusinessLayer.Models.Configuration
{
  [ Newtonsoft.Json.JsonConverter ( typeof ( ExtendedPropertyModel.ExtendedPropertyConverter ) ) ]
  public  class ExtendedPropertyModel
  {
   public  String Key { get; set; }

   public  String Text { get; set; }

   [ Newtonsoft.Json.JsonConverter ( typeof ( Newtonsoft.Json.Converters.StringEnumConverter
   ) ) ] public  Qframework.Common.ExtendedPropertyDataType Type { get; set; }

      #region Child classes

      private sealed class ExtendedPropertyConverter : global::Fennorix.BusinessLayer.Models.Converters.JsonCreationConverter< Fennorix.BusinessLayer.Models.Configuration.ExtendedPropertyModel>
      {
         protected override global::Fennorix.BusinessLayer.Models.Configuration.ExtendedPropertyModel
            Create(  System.Type objectType, Newtonsoft.Json.Linq.JObject jObject )
         {
            // The type field is looked up under the EntityModel.TYPE name. If it is missing, the
            // plain base model is created.
            if (jObject.TryGetValue(EntityModel.TYPE, out var jTokenValue))
            {
               var objectTypeIdentifier = jTokenValue.ToString();
               var listType = Qframework.Common.ExtendedPropertyDataType.List;

               // The string must equal the enum name, which is how StringEnumConverter on Type
               // writes it. For example, "List" yields ListPropertyModel, while any other name or
               // a numeric value falls through to the base class.
               if (objectTypeIdentifier == listType.ToString())
                  return new ListPropertyModel();
            }
            
            return new Fennorix.BusinessLayer.Models.Configuration.ExtendedPropertyModel();
         }
      }

      #endregion
   }
}
