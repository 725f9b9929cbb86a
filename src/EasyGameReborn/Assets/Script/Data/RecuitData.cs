/*
 * Tracks recruitment counts, a list of hero uids and a per-uid status map. initHero resolves the
 * uids to cached hero records keyed from 1. In the status map, a value of "1" makes isRecuit true
 * and "2" makes isKeep true; checkCanRecuit requires neither.
 */
using System;
using System.Collections;
using LitJson;

public class RecuitData : BaseData
{
    public int buyNum{ set; get; }

    public int storageMax{ set; get; }

    public int normalNum{ set; get; }

    public int proNum{ set; get; }

    public int proExpire{ set; get; }

    public object[] list{ set; get; }

    public JsonData storage{ set; get; }

    public JsonData status{ set; get; }

    /// <summary>
    /// Keyed by 1-based position among the resolved heroes, not by uid.
    /// </summary>
    public Hashtable heroList;
    public void initHero()
    {
        if(heroList == null)
        {
            heroList = new Hashtable();
        }
        else
        {
            // The table is reused across calls, so earlier entries are cleared before it is
            // rebuilt.
            heroList.Clear();
        }
        if(list!=null){
            int key = 0;
            foreach(object uid in list)
            {
                hero_info info = CacheData.Instance.HeroList[uid] as hero_info;
                if(info != null)
                {
                    // The key advances only for heroes that are found, so keys stay contiguous:
                    // uids [a, b, c] with b missing give keys 1 and 2.
                    key++;
                    heroList.Add(key, info);
                }
                else
                {
                    Debuger.LogError("hero " + uid + " can't find in cache!");
                }
            }
        }
    }

    public void initStorage(JsonData msg)
    {
        storage = msg;
    }

    public bool isRecuit(int uid)
    {
        IDictionary _dic = status;
        // A null status means no uid counts as recruited or kept.
        if(_dic == null)
        {
            return false;
        }
        foreach(DictionaryEntry de in _dic)
        {
            if(Convert.ToInt32(de.Key) == uid && de.Value.ToString() == "1")
            {
                return true;
            }
        }
        return false;
    }

    public bool isKeep(int uid)
    {
        IDictionary _dic = status;
        if(_dic == null)
        {
            return false;
        }
        foreach(DictionaryEntry de in _dic)
        {
            if(Convert.ToInt32(de.Key) == uid && de.Value.ToString() == "2")
            {
                return true;
            }
        }
        return false;
    }

    public bool checkCanRecuit(int uid)
    {
        return !isRecuit(uid) && !isKeep(uid);
    }

		
}
