/*
 * Tracks hero-card collection progress built from four JSON objects. `init` fills four tables:
 * `collectList` maps a group id string to a `CollectInfo` holding a slot-to-card map and a `done`
 * flag checked against the cached `hero_collect_info.req_num`. `rewardList` maps a chapter to
 * reward numbers that `canReward` treats as already taken, `countList` maps a chapter to its
 * collected count, and `cpiList` is an int-to-int map. The query methods answer from these tables
 * together with `BaseData.Cache` and the bag. `getUpHeroCount` and `canReward` return 0 or false
 * while the inherited `Init` is false, and `findCard` and `checkHas` return false while
 * `collectList` is null.
 */
using LitJson;
using System;
using System.Collections;

public class CollectData : BaseData
{
    public JsonData list
    {
        get;
        set;
    }

    public JsonData reward
    {
        get;
        set;
    }

    public JsonData count
    {
        get;
        set;
    }

    public JsonData cpis
    {
        get;
        set;
    }

    /// <summary>
    /// `collectList` is keyed by the id as a string, so lookups use `id + ""`. `rewardList`,
    /// `countList` and `cpiList` are keyed by boxed int, so an int key must be used there.
    /// </summary>
    public Hashtable collectList;
    public Hashtable rewardList;
    public Hashtable countList;
    public Hashtable cpiList;

    public int collectTip
    {
        get;
        set;
    }

    public void init()
    {
        this.collectList = new Hashtable();
        this.rewardList = new Hashtable();
        this.countList = new Hashtable();
        this.cpiList = new Hashtable();
        // `init` expects all four JSON fields to be objects. Here each key is a group id and each
        // value an object from slot position to card id, with both slot and card id kept as
        // strings, and a null field makes its foreach throw.
        IDictionary iden = this.list;
        foreach (DictionaryEntry de in iden)
        {
            string id = de.Key.ToString();
            CollectData.CollectInfo info = new CollectData.CollectInfo();
            info.id = System.Convert.ToInt32(id);
            JsonData ary = (JsonData)de.Value;
            info.list = new Hashtable();
            foreach (DictionaryEntry si in (IDictionary)ary)
            {
                string spos = si.Key.ToString();
                string sysId = si.Value.ToString();
                info.list.Add(spos, sysId);
            }
            Hashtable cache = BaseData.Cache.HeroCollectInfoList;
            hero_collect_info cinfo = (hero_collect_info)cache[info.id];
            // `done` is true only when the number of recorded slots equals `req_num` exactly; for
            // example, `req_num` 4 with three slots gives false. An id missing from the cache
            // leaves `cinfo` null, and reading `req_num` then throws.
            info.done = (cinfo.req_num == info.list.Count);
            this.collectList.Add(id, info);
        }

        IDictionary iden2 = this.reward;
        foreach (DictionaryEntry de in iden2)
        {
            int chapter = System.Convert.ToInt32(de.Key.ToString());
            // Looks up an existing list first, so keys such as "1" and "01" that convert to the
            // same chapter share one list instead of making `Add` throw.
            ArrayList ary = (ArrayList)this.rewardList[chapter];
            if (ary == null)
            {
                ary = new ArrayList();
                this.rewardList.Add(chapter, ary);
            }
            JsonData list = (JsonData)de.Value;
            foreach (DictionaryEntry si in (IDictionary)list)
            {
                // Only the keys of each chapter's reward object are kept, converted to int; the
                // values are ignored.
                int chassis = System.Convert.ToInt32(si.Key.ToString());
                ary.Add(chassis);
            }
        }

        IDictionary iden3 = this.count;
        foreach (DictionaryEntry de in iden3)
        {
            int chapter = System.Convert.ToInt32(de.Key.ToString());
            int num = System.Convert.ToInt32(de.Value.ToString());
            // Unlike `rewardList`, two keys converting to the same chapter make `Hashtable.Add`
            // throw here.
            this.countList.Add(chapter, num);
        }

        IDictionary iden4 = this.cpis;
        foreach (DictionaryEntry de in iden4)
        {
            // Both key and value are parsed as int, so non-numeric text makes `Convert.ToInt32`
            // throw a `FormatException`.
            int cpi = System.Convert.ToInt32(de.Key.ToString());
            int num = System.Convert.ToInt32(de.Value.ToString());
            this.cpiList.Add(cpi, num);
        }
    }

    /// <summary>
    /// 获取章节已收集卡牌数
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public int getUpHeroCount(int chapter)
    {
        if (!Init)
        {
            return 0;
        }
        // Counts filled slots across every group of the chapter, not whole groups. For example,
        // two groups with 3 and 2 recorded cards give 5, and groups absent from `collectList` add
        // nothing.
        ArrayList clist = BaseData.Cache.getCollectInfoByChapter(chapter);
        int length = clist.Count;
        int cnum = 0;
        for (int i = 0; i < length; i++)
        {
            hero_collect_info cinfo = (hero_collect_info)clist[i];
            if (this.collectList.ContainsKey(cinfo.id + ""))
            {
                CollectData.CollectInfo cinfo2 = (CollectData.CollectInfo)this.collectList[cinfo.id + ""];
                cnum += cinfo2.list.Count;
            }
        }
        return cnum;
    }

    /// <summary>
    /// 判断该组合是否有未收集但背包中已有的卡牌
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public bool canTip(hero_collect_info info)
    {
        // Returns true at the first card id in the comma-separated `req_item` that is recorded in
        // no group yet has a positive bag count. `findCard` searches all groups, so a card
        // recorded under another group also counts as collected.
        string[] sysIds = StringUtil.Split(info.req_item, ",");
        int length = sysIds.Length;
        for (int j = 0; j < length; j++)
        {
            if (!this.findCard(sysIds[j]))
            {
                long bnum = BaseData.Data.bag.getItemCount(sysIds[j]);
                if (bnum > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断是否完整收集
    /// </summary>
    /// <param name="cinfo"></param>
    /// <returns></returns>
    public bool isDone(hero_collect_info cinfo)
    {
        // A group with no entry in `collectList` counts as not done.
        if (this.collectList.ContainsKey(cinfo.id + ""))
        {
            CollectData.CollectInfo info = (CollectData.CollectInfo)this.collectList[cinfo.id + ""];
            return info.done;
        }
        return false;
    }

    /// <summary>
    /// 判断某个id的卡牌是否已收集
    /// </summary>
    /// <param name="sysId"></param>
    /// <returns></returns>
    public bool findCard(string sysId)
    {
        if (this.collectList == null)
        {
            return false;
        }
        // Scans every group until the first match, so the cost grows with the number of recorded
        // groups.
        foreach (DictionaryEntry de in this.collectList)
        {
            CollectData.CollectInfo info = (CollectData.CollectInfo)de.Value;
            if (info.list.ContainsValue(sysId))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断章节是否可领奖
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public bool canReward(int chapter)
    {
        if (!Init)
        {
            return false;
        }
        int itemCount = 0;
        // A chapter without a count entry is treated as 0 collected.
        if (this.countList.ContainsKey(chapter))
        {
            itemCount = (int)this.countList[chapter];
        }
        Hashtable clist = BaseData.Cache.HeroCollectRewardList;
        ArrayList clist2 = new ArrayList();
        // Rebuilds the chapter's reward rows on each call by scanning the whole reward table.
        foreach (DictionaryEntry de in clist)
        {
            hero_collect_reward cinfo = (hero_collect_reward)de.Value;
            if (cinfo.chapter == chapter)
            {
                clist2.Add(cinfo);
            }
        }
        ArrayList rewards = (ArrayList)this.rewardList[chapter];
        int length = clist2.Count;
        for (int i = 0; i < length; i++)
        {
            hero_collect_reward rinfo = (hero_collect_reward)clist2[i];
            // Example: count 7, taken [5], rows with `num` 5 and 10. Row 5 is skipped as taken and
            // 10 exceeds 7, so the result is false; with count 10 the result would be true.
            if (rewards == null || !rewards.Contains(rinfo.num))
            {
                if (rinfo.num <= itemCount)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断章节中指定数量的奖励是否可领
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="cnum"></param>
    /// <returns></returns>
    public bool canReward(int chapter, int cnum)
    {
        if (!Init)
        {
            return false;
        }
        int itemCount = 0;
        if (this.countList.ContainsKey(chapter))
        {
            itemCount = (int)this.countList[chapter];
        }
        // Rejects early when `cnum` exceeds the chapter count. After that, a table row with `num`
        // equal to `cnum` must exist and not be taken; for example, `cnum` 6 with count 10 but no
        // row numbered 6 gives false.
        if (cnum > itemCount)
        {
            return false;
        }
        Hashtable clist = BaseData.Cache.HeroCollectRewardList;
        ArrayList clist2 = new ArrayList();
        foreach (DictionaryEntry de in clist)
        {
            hero_collect_reward cinfo = (hero_collect_reward)de.Value;
            if (cinfo.chapter == chapter)
            {
                clist2.Add(cinfo);
            }
        }
        ArrayList rewards = (ArrayList)this.rewardList[chapter];
        int length = clist2.Count;
        for (int i = 0; i < length; i++)
        {
            hero_collect_reward rinfo = (hero_collect_reward)clist2[i];
            if (cnum == rinfo.num)
            {
                if (rewards == null || !rewards.Contains(cnum))
                {
                    if (rinfo.num <= itemCount)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 判断卡牌位置是否有该卡片
    /// </summary>
    /// <param name="id"></param>
    /// <param name="cpos"></param>
    /// <returns></returns>
    public bool checkHas(int id, int cpos)
    {
        if (this.collectList != null)
        {
            if (!this.collectList.ContainsKey(id + ""))
            {
                return false;
            }
            else
            {
                CollectData.CollectInfo ci = ((CollectData.CollectInfo)this.collectList[id + ""]);
                // `cpos` is matched against slot keys as a string, so `cpos` 2 checks the key "2".
                return ci.list.ContainsKey(cpos + "");
            }
        }
        return false;
    }

    public bool checkHas(int id, string sysId)
    {
        if (this.collectList != null)
        {
            if (!this.collectList.ContainsKey(id + ""))
            {
                return false;
            }
            else
            {
                CollectData.CollectInfo ci = ((CollectData.CollectInfo)this.collectList[id + ""]);
                // Matches the card id against the slot values of this one group only, unlike
                // `findCard`, which searches every group.
                return ci.list.ContainsValue(sysId);
            }
        }
        return false;
    }

    /// <summary>
    /// `list` maps a slot position string to a card id string. `done` is set once in `init`, and no
    /// other method here updates it.
    /// </summary>
    public class CollectInfo
    {
        public CollectInfo()
        {
        }

        public int id
        {
            get;
            set;
        }

        public bool done
        {
            get;
            set;
        }

        public Hashtable list
        {
            get;
            set;
        }
    }
}
