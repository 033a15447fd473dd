/*
 * Represents one rank bracket of an event's user rewards: a minimum rank, a maximum rank and the
 * prizes for players in that range.
 */
using UnityEngine;
using System.Collections.Generic;

public class mUserRewardInfo
{
    private int minRank, maxRank;
    private List<mEventPrize> userPrizeList;

    public mUserRewardInfo (Dictionary<string,object> userRewardDict) {
        this.MinRank = GenericHelper.GetInt("i3366",userRewardDict);
        this.MaxRank = GenericHelper.GetInt("i3367",userRewardDict);
        this.UserPrizeList = new List<mEventPrize>();
        // Always builds exactly three prizes, in the order i3370, i3371, i3372. A prize whose type
        // code matches no case in mEventPrize still takes a slot, with default values.
        this.userPrizeList.Add(new mEventPrize(GenericHelper.GetDictionary("i3370",userRewardDict)));
        this.userPrizeList.Add(new mEventPrize(GenericHelper.GetDictionary("i3371",userRewardDict)));
        this.userPrizeList.Add(new mEventPrize(GenericHelper.GetDictionary("i3372",userRewardDict)));
    }

    public int MinRank
    {
        get
        {
            return minRank;
        }
        set
        {
            minRank = value;
        }
    }

    public int MaxRank
    {
        get
        {
            return maxRank;
        }
        
        set
        {
            maxRank = value;
        }
    }

    public List<mEventPrize> UserPrizeList
    {
        get
        {
            return userPrizeList;
        }
        
        set
        {
            userPrizeList = value;
        }
    }
}
