/*
 * Parses the friend-fight state from server JSON: init turns each entry of list into a FightList
 * in playerList, and getRewardTaken checks which chest counts are present as keys in reward.
 */
using System;
using UnityEngine;
using System.Collections;

public class FirendFightData : BaseData
{
    public ArrayList playerList;

    public FirendFightData()
    {
    }

    public int expire { get; set; }

    public int win_num { get; set; }

    public int fight_num { get; set; }

    public LitJson.JsonData reward_first { get; set; }

    public int refresh_num { get; set; }

    public LitJson.JsonData[] list { get; set; }

    public LitJson.JsonData reward { get; set; }

    public int inspire { get; set; }

    public void init()
    {
        playerList = new ArrayList();
        // list must be set before init runs, or list.Length throws.
        for (int i = 0; i < list.Length; i++)
        {
            playerList.Add(json2info<FightList>(list[i]));
        }
    }

    /// <summary>
    /// 是否领取了这个宝箱
    /// </summary>
    public bool getRewardTaken(int count)
    {
        if (reward == null)
        {
            // With no reward data, every chest counts as taken.
            return true;
        }
        IDictionary list = reward;
        // Reward keys are strings, so count 3 is looked up as "3".
        return list.Contains(count + string.Empty);
    }
}

public class FightList
{
    public FightList()
    {
    }

    public string id { get; set; }

    public string name { get; set; }

    public int level { get; set; }

    public string mod { get; set; }

    public int cpi { get; set; }

    public int robot { get; set; }

    public int died { get; set; }

    public int quality { get; set; }
}
