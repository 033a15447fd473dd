// Stand-in for the Crittercism crash reporting plugins (CrittercismAndroid, CrittercismIOS): reports are recorded and printed.
using System;
using System.Collections.Generic;

public static class CrittercismAndroid
{
    public static readonly List<Exception> HandledExceptions = new List<Exception>();
    public static readonly Dictionary<string, string> Metadata = new Dictionary<string, string>();

    public static void SetMetadata(string[] keys, string[] values)
    {
        for (int i = 0; i < keys.Length && i < values.Length; i++)
            Metadata[keys[i]] = values[i];
    }

    /// <summary>
    /// Here the exception is only listed and printed; the plugin reports it to Crittercism's
    /// service.
    /// </summary>
    public static void LogHandledException(Exception e)
    {
        HandledExceptions.Add(e);
        Console.WriteLine("[Crittercism] handled exception: " + e.Message);
    }
}

public static class CrittercismIOS
{
    public static readonly List<Exception> HandledExceptions = new List<Exception>();
    public static readonly Dictionary<string, string> Values = new Dictionary<string, string>();

    public static void SetValue(string value, string key)
    {
        Values[key] = value;
    }

    public static void LogHandledException(Exception e)
    {
        HandledExceptions.Add(e);
        Console.WriteLine("[Crittercism] handled exception: " + e.Message);
    }
}
