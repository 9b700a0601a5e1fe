/*
 * Reads polymorphic package operations from JSON. ReadJson loads the object and switches on its
 * operationType to pick a family. For template data, template roles and data domains, it switches
 * again on itemAction to choose the create, update or delete model. Graph operations take no item
 * action and always become UpdateGraphOperationModel. Unknown values in either switch throw
 * ArgumentOutOfRangeException, and writing is handed to the serializer.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fennorix.BPM.Mvc.Models.PackageOperations;
using Fennorix.BPM.Mvc.Models.PackageOperations.DataDomains;
using Fennorix.BPM.Mvc.Models.PackageOperations.Graph;
using Fennorix.BPM.Mvc.Models.PackageOperations.TemplateData;
using Fennorix.BPM.Mvc.Models.PackageOperations.TemplateRoles;
using Fennorix.Common;
using Fennorix.Common.Extensions;

public class PackageOperationConverter : JsonConverter
{
    private const string OperationTypePropertyName = "operationType";

    private const string ItemActionPropertyName = "itemAction";

    public override bool CanConvert(Type objectType)
    {
        // Matches only the exact base type, so the concrete subclasses that ReadJson deserializes
        // into with the same serializer do not loop back into this converter.
        return objectType == typeof(PackageOperationModel);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // Loading the whole object first lets the discriminator be read wherever it appears in the
        // JSON, before the target type is chosen.
        var jObject = JObject.Load(reader);

        switch (jObject.GetEnumValue<PackageOperationType>(OperationTypePropertyName))
        {
            case PackageOperationType.TemplateData:
                return ReadTemplateDataOperation(jObject, serializer);
            case PackageOperationType.TemplateRoles:
                return ReadTemplateRolesOperation(jObject, serializer);
            case PackageOperationType.DataDomains:
                return ReadDataDomainsOperation(jObject, serializer);
            case PackageOperationType.Graph:
                // For example, operationType Graph yields UpdateGraphOperationModel even if an
                // itemAction is present, since that property is never read on this path.
                return jObject.ToObject<UpdateGraphOperationModel>(serializer);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static PackageOperationModel ReadTemplateDataOperation(JObject jObject, JsonSerializer serializer)
    {
        // The same create, update and delete split is repeated in each of the three helpers, and
        // only the model types differ.
        switch (jObject.GetEnumValue<PackageItemAction>(ItemActionPropertyName))
        {
            case PackageItemAction.Create:
                return jObject.ToObject<CreateTemplateDataOperationModel>(serializer);
            case PackageItemAction.Update:
                return jObject.ToObject<UpdateTemplateDataOperationModel>(serializer);
            case PackageItemAction.Delete:
                return jObject.ToObject<DeleteTemplateDataOperationModel>(serializer);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static PackageOperationModel ReadTemplateRolesOperation(JObject jObject, JsonSerializer serializer)
    {
        switch (jObject.GetEnumValue<PackageItemAction>(ItemActionPropertyName))
        {
            case PackageItemAction.Create:
                return jObject.ToObject<CreateTemplateRolesOperationModel>(serializer);
            case PackageItemAction.Update:
                return jObject.ToObject<UpdateTemplateRolesOperationModel>(serializer);
            case PackageItemAction.Delete:
                return jObject.ToObject<DeleteTemplateRolesOperationModel>(serializer);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private static PackageOperationModel ReadDataDomainsOperation(JObject jObject, JsonSerializer serializer)
    {
        switch (jObject.GetEnumValue<PackageItemAction>(ItemActionPropertyName))
        {
            case PackageItemAction.Create:
                return jObject.ToObject<CreateDataDomainsOperationModel>(serializer);
            case PackageItemAction.Update:
                return jObject.ToObject<UpdateDataDomainsOperationModel>(serializer);
            case PackageItemAction.Delete:
                return jObject.ToObject<DeleteDataDomainsOperationModel>(serializer);
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A subclass instance passed here fails CanConvert, so the serializer writes it with its
        // default handling, including its own properties.
        serializer.Serialize(writer, value);
    }
}
