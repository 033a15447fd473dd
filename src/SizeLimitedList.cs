using System.Collections.ObjectModel;

/// <summary>
/// A list that keeps at most MaxCount items: adding to a full list drops the oldest (the first).
/// </summary>
public class SizeLimitedList<T> : Collection<T>
{
	private int maxCount;

	public SizeLimitedList(int maxCount)
	{
		this.maxCount = maxCount;
	}

	public int MaxCount
	{
		get { return maxCount; }
	}

	protected override void InsertItem(int index, T item)
	{
		base.InsertItem(index, item);
		while (Count > maxCount && Count > 0)
		{
			RemoveAt(0);
		}
	}
}
