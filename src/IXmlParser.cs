/// <summary>
/// A parser of one of the live XML feeds (cards, misc values, player cards).
/// </summary>
public interface IXmlParser
{
	void OnStartParsing(string data);
}
