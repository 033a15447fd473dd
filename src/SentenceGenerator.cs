using System.Text;

/// <summary>
/// Makes filler chat text for ChatServer: phrases of random words, each capitalised and ended with
/// a full stop. The words hold no quotes or backslashes, so the text can be put into JSON as it is.
/// </summary>
public static class SentenceGenerator
{
	private static readonly string[] WORDS = {
		"the", "army", "marches", "at", "dawn", "who", "wants", "to", "raid", "with", "me", "my",
		"hero", "just", "evolved", "gold", "is", "low", "again", "any", "alliance", "looking", "for",
		"members", "great", "battle", "thanks", "gift", "good", "luck", "everyone", "dragon", "castle",
		"crops", "are", "ready", "need", "more", "gems", "champion", "league", "win", "lost", "fight"
	};

	private static readonly System.Random RANDOM = new System.Random();

	public static string GetSentence(int sentenceCount)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < sentenceCount; i++)
		{
			if (i > 0)
			{
				sb.Append(' ');
			}
			int wordCount = RANDOM.Next(ChatServer.MIN_MESSAGE_WORDS, ChatServer.MAX_MESSAGE_WORDS / ChatServer.MAX_MESSAGE_PHRASES + 1);
			for (int w = 0; w < wordCount; w++)
			{
				string word = WORDS[RANDOM.Next(WORDS.Length)];
				if (w == 0)
				{
					word = char.ToUpper(word[0]) + word.Substring(1);
				}
				else
				{
					sb.Append(' ');
				}
				sb.Append(word);
			}
			sb.Append('.');
		}
		return sb.ToString();
	}
}
