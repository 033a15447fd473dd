// Stand-in for NGUI's NGUITools (SetActive, Destroy, DestroyChildren) and Localization (Localize reads a dictionary the game's locale loader fills).
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        if (!state)
        {
            go.SetActive(false);
            return;
        }
        Activate(go.transform);
    }

    static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        if (t.childCount == 0) return;
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; i++)
            Activate(t.GetChild(i));
    }

    public static void Destroy(Object obj)
    {
        // Unlike NGUITools.Destroy, a GameObject is not unparented first, so it stays a child
        // until Unity destroys it at the end of the frame.
        if (obj != null) Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform t)
    {
        if (t == null) return;
        while (t.childCount > 0)
        {
            GameObject child = t.GetChild(0).gameObject;
            child.transform.parent = null;
            Object.Destroy(child);
        }
    }
}

public static class Localization
{
    public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static string Localize(string key)
    {
        string value;
        if (key != null && dictionary != null && dictionary.TryGetValue(key, out value)) return value;
        return key;
    }
}
