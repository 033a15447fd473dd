/*
 * Reads a value by key and casts it straight to T; a missing key or a wrong type throws.
 */
using System.Collections.Generic;

public static class JsonUtils
{
    public static T GetValue<T>(this Dictionary<string, object> jsonDictionary, string key)
    {
        return (T)jsonDictionary[key];
    }
}
