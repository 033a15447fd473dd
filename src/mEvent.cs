/*
 * Holds one live event parsed from a server entry. The entry key becomes the event id, and the
 * value dictionary supplies timing, a localized title and description, colors, a link and image
 * names. The constructor reads those fields through GenericHelper, then builds the top-prize list
 * and the per-rank reward list from one nested rank-reward dictionary. Last, it asks the
 * cWebTextureUpdates singleton to search its cache for each of the five image names. The rest of
 * the class is plain get/set properties. The constructor never sets EventState, so it keeps its
 * enum default until a caller assigns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class mEvent {

	private string eventId;
	
	private int startTime, endTime, eventEndTimeStamp;
	private Dictionary<string,object> title;
	private Dictionary<string,object> description;
	private string eventCardColor, eventTitleBgColor, fbURL, hudImage, titleImage, eventBannerImage, headingStyleImage, scoreImage;
	private List<mEventPrize> eventTopPrizesList;
	private List<mUserRewardInfo> userRewardList;
    private kLiveOps.EventState eventState;

	/// <summary>
	/// entry.Value is cast with as, so a value of any other type leaves valueDictionary null for
	/// every lookup below.
	/// </summary>
	public mEvent (KeyValuePair<string, object> entry, int test) {
		Dictionary<string,object> valueDictionary = entry.Value as Dictionary<string,object>;
		this.EventId = entry.Key;

		// The keys are server field codes. mEventClaimRewardInfo reads the title (i3434), HUD
		// image (i3356), title image (i3357) and end stamp (i59) under the same codes, so both
		// classes depend on one payload layout.
		this.StartTime = GenericHelper.GetInt("i5011", valueDictionary);
		this.EndTime = GenericHelper.GetInt ("i5012", valueDictionary);
		this.title = GenericHelper.GetDictionary ("i3434", valueDictionary);
		this.Description = GenericHelper.GetDictionary ("i3435", valueDictionary);
		this.FbURL = GenericHelper.GetString ("i3362", valueDictionary);
		// EventCardColor and EventTitleBgColor are read from the same key. They start with the
		// same value and differ only if a caller later sets one of them.
		this.EventCardColor = GenericHelper.GetString ("i3374", valueDictionary);
		this.EventTitleBgColor = GenericHelper.GetString ("i3374", valueDictionary);
		
		this.HudImage = GenericHelper.GetString ("i3356", valueDictionary);
		this.TitleImage = GenericHelper.GetString ("i3357", valueDictionary);
		this.EventBannerImage = GenericHelper.GetString ("i3358", valueDictionary);
		this.ScoreImage = GenericHelper.GetString ("i3360", valueDictionary);
		this.HeadingStyleImage = GenericHelper.GetString ("i3359", valueDictionary);

		// This value is read under its own key, separately from EndTime, and nothing here relates
		// the two.
		this.EventEndTimeStamp = GenericHelper.GetInt ("i59", valueDictionary);

        // Both lists below come from this one dictionary: the top prizes from its i3368 list and
        // the per-rank rewards from its i3375 dictionary.
        Dictionary<string,object> eventRankRewardDictionary = GenericHelper.GetDictionary ("i3369", valueDictionary);
        
        List<object> eventRewardDescriptionList = GenericHelper.GetList("i3368",eventRankRewardDictionary);
		this.EventTopPrizesList = new List<mEventPrize>();
		// Because the loop variable is typed, foreach casts every element, and an element of any
		// other type throws InvalidCastException. Top prizes keep the server's list order.
		foreach(Dictionary<string,object> eventPrize in eventRewardDescriptionList) {
			this.EventTopPrizesList.Add(new mEventPrize(eventPrize));
		}


        Dictionary<string,object> userRewardDictionary = GenericHelper.GetDictionary("i3375",eventRankRewardDictionary);
        this.UserRewardList = new List<mUserRewardInfo>();
        // Only the values are used and the keys are dropped. Bracket order follows Dictionary
        // enumeration order, which the type does not promise to match the payload order.
        foreach(KeyValuePair<string,object> userReward in userRewardDictionary) {
            this.UserRewardList.Add(new mUserRewardInfo(userReward.Value as Dictionary<string,object>));
        }

		// The texture lookups run after every field is set, with one search per image name. Each
		// constructed event therefore triggers five cache searches, even when two names are equal.
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (HudImage);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (TitleImage);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (ScoreImage);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (EventBannerImage);
		Singleton<cWebTextureUpdates>.Instance.SearchTextureAndLoadFromCache (HeadingStyleImage);
	}

    public string EventId
    {
        get
        {
            return eventId;
        }

        set
        {
            eventId = value;
        }
    }

    public int StartTime
    {
        get
        {
            return startTime;
        }

        set
        {
            startTime = value;
        }
    }

    public int EndTime
    {
        get
        {
            return endTime;
        }

        set
        {
            endTime = value;
        }
    }

    public int EventEndTimeStamp
    {
        get
        {
            return eventEndTimeStamp;
        }

        set
        {
            eventEndTimeStamp = value;
        }
    }

    public Dictionary<string, object> Title
    {
        get
        {
            return title;
        }

        set
        {
            title = value;
        }
    }

    public Dictionary<string, object> Description
    {
        get
        {
            return description;
        }

        set
        {
            description = value;
        }
    }

    public string EventCardColor
    {
        get
        {
            return eventCardColor;
        }

        set
        {
            eventCardColor = value;
        }
    }

    public string EventTitleBgColor
    {
        get
        {
            return eventTitleBgColor;
        }

        set
        {
            eventTitleBgColor = value;
        }
    }

    public string FbURL
    {
        get
        {
            return fbURL;
        }

        set
        {
            fbURL = value;
        }
    }

    public string HudImage
    {
        get
        {
            return hudImage;
        }

        set
        {
            hudImage = value;
        }
    }

    public string TitleImage
    {
        get
        {
            return titleImage;
        }

        set
        {
            titleImage = value;
        }
    }


    public string HeadingStyleImage
    {
        get
        {
            return headingStyleImage;
        }
        
        set
        {
            headingStyleImage = value;
        }
    }

    public string EventBannerImage
    {
        get
        {
            return eventBannerImage;
        }

        set
        {
            eventBannerImage = value;
        }
    }

    public string ScoreImage
    {
        get
        {
            return scoreImage;
        }
        
        set
        {
            scoreImage = value;
        }
    }

	public List<mEventPrize> EventTopPrizesList
	{
		get
		{
			return eventTopPrizesList;
		}
		
		set
		{
			eventTopPrizesList = value;
		}
	}

    public List<mUserRewardInfo> UserRewardList
    {
        get
        {
            return userRewardList;
        }
        
        set
        {
            userRewardList = value;
        }
    }

    public kLiveOps.EventState EventState
    {
        get
        {
            return eventState;
        }
		set
		{
            eventState = value;
		}
    }
}
