using System.Collections.Generic;

/// <summary>
/// League definition. Category and Division are used elsewhere as 1-based indices into the badge
/// and numeral arrays.
/// </summary>
public class mLeague {
	private int		category;
	private int		division;
	private int 	minHonor;
	private int 	maxHonor;
	private int 	bonusCoins;

	private string	name;

	private Dictionary<string, object> nameDictionary;
    private Dictionary<string, object> descriptionDictionary;
    private Dictionary<string, object> imageDic;

    private mLeagueRewardBase rewardWinner1;
    private mLeagueRewardBase rewardWinner2;
    private mLeagueRewardBase rewardWinner3;

	public mLeague(Dictionary<string, object> leagueDictionary) {
		category					= GenericHelper.GetInt("i3454", leagueDictionary);
		division					= GenericHelper.GetInt("i3455", leagueDictionary);
		minHonor					= GenericHelper.GetInt("i3427", leagueDictionary);
		maxHonor					= GenericHelper.GetInt("i3428", leagueDictionary);

		Dictionary<string, object> coinDictionary = GenericHelper.GetDictionary("i3449", leagueDictionary);
        // If the coin dictionary is absent, what this returns depends on how GenericHelper.GetInt
        // handles a null dictionary.
        bonusCoins = GenericHelper.GetInt("i208", coinDictionary);

		nameDictionary					= GenericHelper.GetDictionary("i3434", leagueDictionary);
		// The name is picked once, using the language active when this object is built.
		name						= GenericHelper.GetString(Singleton<cLocale>.Instance.userLanguage, nameDictionary);

		descriptionDictionary		= GenericHelper.GetDictionary("i3435", leagueDictionary);
		imageDic					= GenericHelper.GetDictionary("i3456", leagueDictionary);

		// Rewards for places 1 to 3 are stored under the string keys "1", "2" and "3".
		Dictionary<string, object> rewardDictionary = GenericHelper.GetDictionary("i3453", leagueDictionary);
		rewardWinner1				= new mLeagueRewardBase(GenericHelper.GetDictionary("1", rewardDictionary));
		rewardWinner2				= new mLeagueRewardBase(GenericHelper.GetDictionary("2", rewardDictionary));
		rewardWinner3				= new mLeagueRewardBase(GenericHelper.GetDictionary("3", rewardDictionary));
	}

	/// <summary>
	/// Gets or sets the name.
	/// </summary>
	/// <value>The name.</value>
	public string Name { get { return name; } set { name = value; } }

	/// <summary>
	/// Gets the category.
	/// </summary>
	/// <value>The category.</value>
	public int Category { get { return category; } }

	/// <summary>
	/// Gets the division.
	/// </summary>
	/// <value>The division.</value>
	public int Division { get { return division; } }

	/// <summary>
	/// Gets the minimum honor.
	/// </summary>
	/// <value>The minimum honor.</value>
	public int MinHonor { get { return minHonor; } }

	/// <summary>
	/// Gets the max honor.
	/// </summary>
	/// <value>The max honor.</value>
	public int MaxHonor { get { return maxHonor; } }

	/// <summary>
	/// Gets the bonus coins.
	/// </summary>
	/// <value>The bonus coins.</value>
	public int BonusCoins { get { return bonusCoins; } }

    /// <summary>
    /// Gets the description dictionary.
    /// </summary>
    /// <value>The description dictionary.</value>
    public Dictionary<string, object> DescriptionDictionary { get { return descriptionDictionary; } }

    /// <summary>
    /// Gets the reward winner1.
    /// </summary>
    /// <value>The reward winner1.</value>
    public mLeagueRewardBase RewardWinner1 { get { return rewardWinner1; } }

    /// <summary>
    /// Gets the reward winner2.
    /// </summary>
    /// <value>The reward winner2.</value>
    public mLeagueRewardBase RewardWinner2 { get { return rewardWinner2; } }

    /// <summary>
    /// Gets the reward winner3.
    /// </summary>
    /// <value>The reward winner3.</value>
    public mLeagueRewardBase RewardWinner3 { get { return rewardWinner3; } }

    /// <summary>
    /// Gets the image dictionary.
    /// </summary>
    /// <value>The image dictionary.</value>
    public Dictionary<string, object> ImageDic { get { return imageDic; } }
}
