/*
 * Extension that reads a named string property of a JObject as an enum value of type T. It throws
 * ArgumentNullException when the property is missing or not a JSON string, and
 * ArgumentOutOfRangeException when the text does not parse.
 */
using Newtonsoft.Json.Linq;

using System;

namespace Fennorix.Common.Extensions;

public static class NewtonsoftExtensions
{
    public static T GetEnumValue<T>(this JObject jsonObject, string tokenName) where T : struct, Enum
    {
        if (!jsonObject.TryGetValue(tokenName, out var token) || token.Type != JTokenType.String)
            throw new ArgumentNullException();

        // Enum.TryParse is case-sensitive here and also accepts numeric text, so "3" parses even
        // if no member has that value.
        if (!Enum.TryParse(token.ToString(), out T value))
            throw new ArgumentOutOfRangeException();

        return value;
    }
}
