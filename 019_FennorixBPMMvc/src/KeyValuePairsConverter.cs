/*
 * Converts a Dictionary<string, object> to and from a flat JSON object with one property per
 * entry; KeyValueParameterPropertyModel.Values uses it through an attribute.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class KeyValuePairsConverter : JsonConverter
{
    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        var values = (Dictionary<string, object>)value;

        writer.WriteStartObject();

        foreach (var pair in values)
        {
            writer.WritePropertyName(pair.Key);
            // Each value goes back through the serializer, so its settings and converters apply to
            // nested values.
            serializer.Serialize(writer, pair.Value);
        }

        writer.WriteEndObject();
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        var values = new Dictionary<string, object>();

        foreach (var property in JObject.Load(reader).Properties())
        {
            // Each value is rebuilt as a plain object, so JSON numbers and strings come back as
            // CLR primitives rather than typed models.
            values[property.Name] = property.Value.ToObject<object>(serializer);
        }

        return values;
    }

    public override bool CanConvert(Type objectType)
    {
        return objectType == typeof(Dictionary<string, object>);
    }
}
