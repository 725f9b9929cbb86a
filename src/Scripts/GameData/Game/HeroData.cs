/*
 * Holds the player's heroes parsed from server JSON and keeps several views of them in step. list
 * is the raw JSON object, heroList holds the parsed HeroInfo entries sorted by pos, heroHash holds
 * the same entries keyed by pid, and fightList holds those with a positive pos, keyed by pos. init
 * must run once list is set; heroUpdate and heroDelete edit list and then rebuild the views.
 * Stone, story, new-hero and major data are filled separately by their own init methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeroData : BaseData
{

    public System.Collections.ArrayList heroList;

    /// <summary>
    /// 英雄的hash
    /// </summary>
    public Hashtable heroHash;

    public Hashtable fightList { get; set; }

    public LitJson.JsonData list { get; set; }

    /// <summary>
    /// 英雄是否有变化
    /// </summary>
    public bool heroChange;

    /// <summary>
    /// 大师
    /// </summary>
    public HeroInfo master = new HeroInfo();

    /// <summary>
    /// 最强的英雄
    /// </summary>
    public HeroInfo bestHero = new HeroInfo();

    /// <summary>
    /// 小story
    /// </summary>
    public System.Collections.Hashtable storyList;

    /// <summary>
    /// 新列表
    /// </summary>
    public ArrayList newList;

    /// <summary>
    /// 石片等级
    /// </summary>
    public Hashtable stoneList;

    public int stoneTip { get; set;}

    public int evolutionTip { get; set;}
    
    public int storyTip { get; set; }

    public int formationTip { get; set; }

    public HeroData()
    {

    }

    public void init()
    {
        // With no JSON yet nothing is rebuilt, so earlier views stay as they were.
        if (this.list == null)
        {
            return;
        }
        // heroChange is raised on every rebuild; nothing in this class clears it.
        this.heroChange = true;
        this.heroList = new System.Collections.ArrayList();
        this.fightList = new Hashtable();
        this.heroHash = new Hashtable();

        System.Collections.IDictionary list = this.list;
        this.bestHero = null;
        foreach (System.Collections.DictionaryEntry item in list)
        {
            // Null values are entries blanked by heroDelete and are skipped.
            if (item.Value != null)
            {
                HeroInfo info = this.json2info<HeroInfo>((LitJson.JsonData)item.Value);
                this.heroList.Add(info);
                // Hashtable.Add throws on a repeated pid, so each pid must appear only once in
                // list.
                this.heroHash.Add(info.pid, info);

                info.expLast = info.exp;

                if (info.master == 1)
                {
                    this.master = info;
                }
                else
                {
                    info.mod = info.baseInfo.model;
                }

                // Heroes without a model get the fixed fallback mod value.
                if (info.mod == null)
                {
                    info.mod = "999999";
                }

                //找到最好的英雄
                if (this.bestHero == null)
                {
                    this.bestHero = info;
                }
                else
                {
                    // The comparison is strictly greater, so on equal cpi the first hero reached
                    // keeps the title; with no non-null entries, bestHero stays null.
                    if(info.cpi > this.bestHero.cpi)
                    {
                        this.bestHero = info;
                    }
                }
            }
        }

        // Because heroes are sorted by pos, if two heroes share a positive pos, the later one
        // takes the fightList slot below; a pos of 0 or less means not fighting.
        this.heroList.Sort(new OrderCompare());


        foreach(HeroInfo info in this.heroList)
        {
            if (info.pos > 0)
                fightList[info.pos] = info;
        }
    }

    /// <summary>
    /// Gives the share of fighting heroes whose weapon_type matches, as a whole percent: 2 of 5
    /// gives 40. With an empty fightList the division is 0/0, which yields NaN.
    /// </summary>
    public double getTypePercent(int type)
    {
        float num = 0;
        foreach (DictionaryEntry obj in fightList)
        {
            HeroInfo info = (HeroInfo)obj.Value;
            if (info.baseInfo.weapon_type == type)
            {
                num++;
            }
        }

        return Math.Round(num /(float) fightList.Count * 100f);
    }

    public HeroInfo getHeroInfo(int pid)
    {
         // Returns null when no hero has this pid.
         return (HeroInfo)this.heroHash[pid];
    }

    /// <summary>
    /// 是否出战斗英雄
    /// </summary>
    public bool isOnline(int uid)
    {
        // fightList is keyed by pos, so the argument is matched against positions here, unlike
        // checkOnline, which compares baseInfo.uid.
        if(fightList[uid] != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断是否有武将已经出战（因为会有时间差）
    /// </summary>
    public bool checkOnline(int uid)
    {
     
        // Linear scan comparing baseInfo.uid rather than the pos key.
        foreach(DictionaryEntry obj in this.fightList)
        {
            HeroInfo info = (HeroInfo)obj.Value;
            if(info.baseInfo.uid == uid)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 出战斗
    /// </summary>
    public bool isOnline(HeroInfo info)
    {
        return (info.pos > 0);
    }

    /// <summary>
    /// Merges a JSON object of changed heroes, replaces each old entry with the same pid, and
    /// returns the new HeroInfo of those whose level rose. For example, pid 5 going from level 10
    /// to 12 is returned, while a hero not seen before is only added. Returns null if init never
    /// had data.
    /// </summary>
    public ArrayList heroUpdate(LitJson.JsonData jsonData)
    {
        if (this.list == null)
        {
            return null;
        }
        this.heroChange = true;
        ArrayList list = new ArrayList();

        IDictionary dic = jsonData;
        
        foreach (DictionaryEntry item in dic)
        {
            // Writing the raw JSON back keeps list current, so a later init or heroDelete rebuilds
            // from the updated data.
            this.list[(string)item.Key] = (LitJson.JsonData)item.Value;

            HeroInfo info = this.json2info<HeroInfo>((LitJson.JsonData)item.Value);
            for (int i = 0; i < this.heroList.Count; i++)
            {
                HeroInfo heroInfo = (HeroInfo)this.heroList[i];
                if (heroInfo.pid == info.pid)
                {
                    if (heroInfo.level < info.level)
                    {
                        list.Add(info);
                    }
                    this.heroList.RemoveAt(i);
                    break;
                }
            }
            this.heroList.Add(info);
            this.heroHash[info.pid] = info;

            info.expLast = info.exp;

            if (info.master == 1)
            {
                this.master = info;
            }
            else
            {
                info.mod = info.baseInfo.model;
            }

            if (info.mod == null)
            {
                info.mod = "999999";
            }
        }

        this.heroList.Sort(new OrderCompare());

        // fightList is rebuilt from scratch because an updated hero may have moved to or left a
        // slot.
        fightList.Clear();
        foreach (HeroInfo info in this.heroList)
        {
            if (info.pos > 0)
                fightList[info.pos] = info;
        }

        return list;
    }

    /// <summary>
    /// Takes a JSON array of keys, blanks those entries in list, and rebuilds every view through
    /// init, which skips null values.
    /// </summary>
    public void heroDelete(LitJson.JsonData jsonData)
    {
        if (this.list == null)
        {
            return;
        }
        for (int i = 0; i < jsonData.Count; i++)
        {
            LitJson.JsonData key = jsonData[i];
            this.list[key.ToString()] =(LitJson.JsonData)null;
        }
        this.init();
    }

    public void initStory(LitJson.JsonData msg)
    {
        // Maps each id in msg["list"] to its hero_info from CacheData.
        this.storyList = new Hashtable();
        LitJson.JsonData list = msg["list"];
        for (int i = 0; i < list.Count; i ++)
        {
            LitJson.JsonData item = list[i];
            int id = Convert.ToInt32(item.ToString());
            hero_info info = (hero_info)CacheData.Instance.HeroList[id];
            this.storyList[id] = info;
        }
    }


    public void initNewGet(LitJson.JsonData msg)
    {
        this.newList = new ArrayList();
        for(int i = 0; i < msg.Count; i++)
        {
            // Uses LitJson's explicit int conversion, so each element must be a JSON integer.
            int pid = (int)msg[i];
            this.newList.Add(pid);
        }
    }

    public void initStone(LitJson.JsonData msg)
    {
        this.stoneList = new Hashtable();
        IDictionary list = msg;
        foreach (DictionaryEntry item in list)
        {
            HeroStones info =this.json2info<HeroStones>((LitJson.JsonData)item.Value);
            // The pid comes from the object key and overwrites any pid read from the body.
            info.pid = Convert.ToInt32(item.Key.ToString());
            this.stoneList.Add(info.pid, info);
        }
    }

    public HeroStones updateStone(LitJson.JsonData msg)
    {
        // Here the pid is read from the message body itself, and an existing entry is replaced
        // rather than added.
        HeroStones info = this.json2info<HeroStones>(msg);
        this.stoneList[info.pid] = info;
        return info;
    }

    public HeroStones getHeroStone(int pid)
    {
        HeroStones stone = null;
        if(this.stoneList != null)
        {
            stone = (HeroStones)this.stoneList[pid];
        }

        // Never returns null: a hero with no stone data gets a blank instance with empty slot
        // sets, and that instance is not stored in stoneList.
        if(stone == null)
        {
            stone = new HeroStones();
            stone.stones = new Stones();
            stone.skill_slot = new Stones();
        }

        return stone;
    }


    public Hashtable majorOpenList;

    public void initMajor(LitJson.JsonData msg)
    {
        // Used as a set in which each opened type maps to itself; a repeated type makes
        // Hashtable.Add throw.
        majorOpenList = new Hashtable();

        for(int i = 0; i < msg.Count; i++)
        {
            int type = (int)msg[i];
            majorOpenList.Add(type,type);
        }
    }

    internal class OrderCompare : IComparer
    {
        public OrderCompare()
        {
        }
        public int Compare(object x, object y)
        {
            HeroInfo xx = (HeroInfo)x;
            HeroInfo yy = (HeroInfo)y;
            // Sorts by ascending pos: a hero at pos 1 comes before pos 3, since 1 - 3 = -2.
            return xx.pos - yy.pos;
        }
    }

    internal class QualityUpCompare : IComparer
    {
        public QualityUpCompare()
        {
        }
        /// <summary>
        /// Sorts by descending quality: quality 5 comes before 3, since 3 - 5 is negative.
        /// </summary>
        public int Compare(object x, object y)
        {
            HeroInfo xx = (HeroInfo)x;
            HeroInfo yy = (HeroInfo)y;

            //x < y 下降
            return yy.quality - xx.quality;
        }
    }



    internal class QualityDownCompare : IComparer
    {
        public QualityDownCompare()
        {
        }
        /// <summary>
        /// Sorts by ascending quality, the reverse of QualityUpCompare.
        /// </summary>
        public int Compare(object x, object y)
        {
            HeroInfo xx = (HeroInfo)x;
            HeroInfo yy = (HeroInfo)y;
            return xx.quality - yy.quality;
        }
    }

    /// <summary>
    /// Stone data for one hero, keyed by pid in stoneList; the same Stones shape holds both the
    /// stone slots and the skill slots.
    /// </summary>
    public class HeroStones
    {
        public HeroStones()
        {
        }

        public int pid { get; set; }

        public int level { get; set; }

        public Stones stones { get; set; }

        public int skill_level { get; set; }

        public Stones skill_slot { get; set; }

    }

    public class Stones
    {
        public Stones()
        {
        }

        public string s1 { get; set; }

        public string s2 { get; set; }

        public string s3 { get; set; }

        public string s4 { get; set; }

        public string s5 { get; set; }

    }


    /// <summary>
    /// 宝石红点
    /// </summary>
    public ArrayList stoneTipHero = new ArrayList();

    public int gemTip { get; set; }

    public ArrayList gemTipHero = new ArrayList();

    public int showList { get; set; }
}
