/// <summary>
/// Wrappers that turn the fragments of the live XML feeds into whole documents.
/// </summary>
public class Constants
{
	public const string LIVE_XML_CARD_SOURCE = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><itemDetails>";
	public const string LIVE_XML_CARD_LAST_NODE = "</itemDetails>";

	public const string LIVE_XML_MISC_SOURCE = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><items>";
	public const string LIVE_XML_MISC_LAST_NODE = "</items>";

	public const string LIVE_XML_USER_CARDS_SOURCE = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><cards>";
	public const string LIVE_XML_USER_CARDS_LAST_NODE = "</cards>";
}
