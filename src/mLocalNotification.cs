/// <summary>
/// One local notification to schedule; Key is the prefs key its id is saved under so that it can
/// be cancelled later.
/// </summary>
public class mLocalNotification
{
	/// <summary>
	/// Stored as given; nothing here checks for zero or negative values.
	/// </summary>
	private long secondsFromNow;
	private string title;
	private string subTitle;
	private string text;
	private string note;
	private string smallIcon;
	private string largeIcon;
	private string key;

	/// <summary>
	/// Subtitle and note start as empty strings rather than null, and both icons start as the
	/// kNotifications defaults. Every value can be changed afterwards through its setter.
	/// </summary>
	public mLocalNotification (string key, long secondsFromNow, string title, string text)
	{
		this.key = key;
		this.secondsFromNow = secondsFromNow;
		this.title = title;
		this.text = text;
		subTitle = string.Empty;
		note = string.Empty;
		// Every notification gets these same two constants unless a caller overrides them.
		smallIcon = kNotifications.SMALL_ICON;
		largeIcon = kNotifications.LARGE_ICON;
	}

	public long SecondsFromNow
	{
		get { return secondsFromNow; }
		set { secondsFromNow = value; }
	}

	public string Title
	{
		get { return title; }
		set { title = value; }
	}

	public string SubTitle
	{
		get { return subTitle; }
		set { subTitle = value; }
	}

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public string Note
	{
		get { return note; }
		set { note = value; }
	}

	public string SmallIcon
	{
		get { return smallIcon; }
		set { smallIcon = value; }
	}

	public string LargeIcon
	{
		get { return largeIcon; }
		set { largeIcon = value; }
	}

	public string Key
	{
		get { return key; }
		set { key = value; }
	}
}
