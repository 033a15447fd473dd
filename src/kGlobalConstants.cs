using System;

/// <summary>
/// Constants shared by the utilities; server times are seconds since UNIX_EPOCH.
/// </summary>
public class kGlobalConstants
{
	public static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
}
