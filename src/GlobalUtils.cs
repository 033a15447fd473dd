/*
 * Extension helpers for Unix epoch time, short relative-age strings, appending queues, and
 * parenting cells under a UITable with newest-first ordering and optional trimming. Also converts
 * an ArrayList into a typed List.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GlobalUtils
{
	#region Time
	public static DateTime ConvertFromUnixEpoch(double epochSeconds) {
		DateTime origin = kGlobalConstants.UNIX_EPOCH;
		return origin.AddSeconds(epochSeconds);
	}
	
	public static double ConvertToUnixEpoch(DateTime date) {
		// Converts to UTC first so that local and UTC inputs for the same instant give the same
		// seconds.
		TimeSpan diff = date.ToUniversalTime() - kGlobalConstants.UNIX_EPOCH;
		return (double)diff.TotalSeconds;
	}

    public static string ToAgoString(this System.DateTime dateTime)
    {
        // Compares against UtcNow, so dateTime should be UTC. Checks use whole days with 365-day
        // years and 30-day months: 400 days gives "1y ago", 365 days gives "12M ago" and 45 days
        // gives "1M ago". Under a minute, or a future time, returns an empty string.
        TimeSpan diff = DateTime.UtcNow - dateTime;

        if (diff.Days > 365)
        {
            int years = (diff.Days / 365);
            return string.Format("{0}y ago", years);
        }

        if (diff.Days > 30)
        {
            int months = (diff.Days / 30);
            return string.Format("{0}M ago", months);
        }

        if (diff.Days > 0)
        {
            return string.Format("{0}d ago", diff.Days);
        }

        if (diff.Hours > 0)
        {
            return string.Format("{0}h ago", diff.Hours);
        }

        if (diff.Minutes > 0)
        {
            return string.Format("{0}m ago", diff.Minutes);
        }

        return string.Empty;
    }
#endregion

#region Queues
	public static void EnqueueQueue<T>(this Queue<T> queue, Queue<T> other)
	{
		// Copies other's items in dequeue order without removing them from other.
		foreach(var item in other)
		{
			queue.Enqueue(item);
		}
	}
#endregion

#region UITable
	public static void SetParent(this GameObject child, GameObject parent)
	{
		var t = child.transform;
		t.SetParent(parent.transform);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		child.layer = parent.layer;
	}

	public static void AddCell(this UITable table, GameObject go)
	{
		go.SetParent(table.gameObject);
		go.transform.SetAsFirstSibling();
	}

	public static void AddCell(this UITable table, GameObject go, int maxSize)
	{
		go.SetParent(table.gameObject);
		go.transform.SetAsFirstSibling();

		var tableTransform = table.transform;
		// Recycles from the last child until at most maxSize remain; with maxSize 0 every child,
		// the new one included, is recycled.
		while(tableTransform.childCount > maxSize)
		{
			tableTransform.GetChild(tableTransform.childCount - 1).gameObject.Recycle();
		}
	}
#endregion

#region ArrayList
	public static List<T> ToList<T>(this System.Collections.ArrayList arrayList)
	{
		List<T> list = new List<T>(arrayList.Count);

		for (int i = 0 ; i < arrayList.Count ; i++)
		{
			list.Add((T)arrayList[i]);
		}

		return list;
	}
#endregion
}
