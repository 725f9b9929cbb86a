/*
 * Holds a set of profile values and the lists built from LitJson data for them. initKnitData and
 * initKnightInfo expand raw JSON already stored in this object's own lands and list properties.
 * The other init methods take a message, map each element through the inherited json2info and
 * store the results in a new list. Invite, member, add, rank and shop results sit in untyped
 * ArrayLists, so readers must cast entries back to the nested types, while marry and view data
 * keep typed lists inside their containers. getLeagueColor is an independent lookup from an id to
 * a bracketed tag string.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KnightData : BaseData
{
    public string id { get; set; }
    public string name { get; set; }
    public string short_name { get; set; }
    public int level { get; set; }
    public int exp { get; set; }
    public int zone { get; set; }
    public int next_exp { get; set; }
    public int num { get; set; }
    public int max { get; set; }
    public string owner { get; set; }
    public string owner_name { get; set; }
    public string group { get; set; }
    public int check { get; set; }
    public string notice { get; set; }
    public int invite_expire { get; set; }
    /// <summary>
    /// Raw object whose keys and values initKnitData converts to integers.
    /// </summary>
    public LitJson.JsonData lands { get; set; } 
    public int invite_num { get; set; }
    /// <summary>
    /// Raw array that initKnightInfo expands; it must be set before that call.
    /// </summary>
    public LitJson.JsonData[] list { get; set; } 
    public int like { get; set; }
    public int rank { get; set; }
    public int my_max { get; set; }
    public int total_max { get; set; }
    public int next_member_max { get; set; }
    public int shop_free { get; set; }
    public int shop_buy { get; set; }
    public int type { get; set; }

    public Dictionary<int, int> landsDic;//联盟的土地
    public ArrayList knightList;//联盟列表
    public ArrayList inviteList;//邀请成员列表
    public ArrayList memberList;//成员列表
    public ArrayList addList;
    public ArrayList rankList;
    public ArrayList shopList;
    public ViewInfo view;
    public MarryData marryData;

    /// <summary>
    /// Walks lands through its IDictionary view, converting each key and value with ToString and
    /// Convert.ToInt32. For example, {"3":1} or {"3":"1"} both leave landsDic[3] = 1. Non-numeric
    /// text throws FormatException. Keys such as "5" and "05" both convert to 5, so the second Add
    /// throws ArgumentException. landsDic is rebuilt on every call.
    /// </summary>
    public void initKnitData()
    {
        this.landsDic = new Dictionary<int, int>();
        IDictionary _lands = this.lands;
        IDictionaryEnumerator _enum = _lands.GetEnumerator();
        while (_enum.MoveNext())
        {
            int _areaId = System.Convert.ToInt32(_enum.Key.ToString());
            int _state = System.Convert.ToInt32(_enum.Value.ToString());
            this.landsDic.Add(_areaId, _state);
        }
    }

    /// <summary>
    /// Takes no message and reads the list property on this object instead, so list must already
    /// hold the array. knightList is rebuilt in the array's order.
    /// </summary>
    public void initKnightInfo() 
    {
        knightList = new ArrayList();
        for (int i = 0; i < this.list.Length; i++) 
        {
            KnightInfo info = this.json2info<KnightInfo>(this.list[i]);
            knightList.Add(info);
        }
    }

    /// <summary>
    /// msg must be a JSON array; each element becomes one InviteInfo, in order.
    /// </summary>
    public void initInviteInfo(LitJson.JsonData msg) 
    {
        inviteList = new ArrayList();
        for (int i = 0; i < msg.Count; i++)
        {
            InviteInfo info = this.json2info<InviteInfo>(msg[i]);
            inviteList.Add(info);
        }
    }

    public void initMemberInfo(LitJson.JsonData msg)
    {
        memberList = new ArrayList();
        for (int i = 0; i < msg.Count; i++)
        {
            MemberInfo info = this.json2info<MemberInfo>(msg[i]);
            memberList.Add(info);
        }
    }

    /// <summary>
    /// Builds the same MemberInfo entries as initMemberInfo but into addList, so the two lists can
    /// hold different sets at the same time.
    /// </summary>
    public void initAddInfo(LitJson.JsonData msg)
    {
        addList = new ArrayList();
        for (int i = 0; i < msg.Count; i++)
        {
            MemberInfo info = this.json2info<MemberInfo>(msg[i]);
            addList.Add(info);
        }
    }

    /// <summary>
    /// The explicit int casts require like and rank to be integer JSON values. Both are written to
    /// this object before the list key is read, and rankList is then rebuilt from that list.
    /// </summary>
    public void initRankInfo(LitJson.JsonData msg) 
    {
        this.like = (int)msg["like"];
        this.rank = (int)msg["rank"];
        rankList = new ArrayList();
        for (int i = 0; i < msg["list"].Count; i++)
        {
            RankInfo info = this.json2info<RankInfo>(msg["list"][i]);
            rankList.Add(info);
        }
    }

    public void initShopInfo(LitJson.JsonData msg) 
    {
        shopList = new ArrayList();
        for (int i = 0; i < msg.Count; i++) 
        {
            ShopInfo info = this.json2info<ShopInfo>(msg[i]);
            shopList.Add(info);
        }
    }

    /// <summary>
    /// Replaces marryData and needs its list array, since Length is read with no null check; mList
    /// keeps the array's order.
    /// </summary>
    public void initMarryInfo(LitJson.JsonData msg) 
    {
        marryData = this.json2info<MarryData>(msg);
        marryData.mList = new List<MarryInfo>();
        for (int i = 0; i < marryData.list.Length; i++) 
        {
            MarryInfo info = this.json2info<MarryInfo>(marryData.list[i]);
            marryData.mList.Add(info);
        }
    }

    /// <summary>
    /// Same shape for view: members must be present, and viewList reuses MemberInfo so member
    /// entries look alike across lists.
    /// </summary>
    public void initViewInfo(LitJson.JsonData msg) 
    {
        view = this.json2info<ViewInfo>(msg);
        view.viewList = new List<MemberInfo>();
        for (int i = 0; i < view.members.Length; i++)
        {
            MemberInfo info = this.json2info<MemberInfo>(view.members[i]);
            view.viewList.Add(info);
        }
    }

    /// <summary>
    /// Only ids 1 and 2 get their own tags; 0, 3 or any other value falls through to the third tag.
    /// </summary>
    public string getLeagueColor(int leagueId) 
    {
        string color;
        if (leagueId == 1)
        {
            color = "[00ff00]";
        }
        else if (leagueId == 2)
        {
            color = "[ff6441]";
        }
        else 
        {
            color = "[00E4FF]";
        }
        return color;
    }

    /// <summary>
    /// Element type of knightList, cast back from the ArrayList by readers.
    /// </summary>
    public class KnightInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public int level { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
        public string league { get; set; }
        public int league_id { get; set; }
    }

    public class InviteInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public int level { get; set; }
        public int num { get; set; }
        public int max { get; set; }
    }

    public class MemberInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public int level { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int cpi { get; set; }
        public int pos { get; set; }
        public int total { get; set; }
        public int daily { get; set; }
        public int online { get; set; }
        public int time { get; set; }
    }

    public class RankInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public int level { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int star { get; set; }
        public string league { get; set; }
        public int league_id { get; set; }
        public int rank { get; set; }
    }

    public class ShopInfo
    {
        public int id { get; set; }
        public int state { get; set; }
    }

    /// <summary>
    /// Repeats most of the top-level profile properties, plus the raw members array and the typed
    /// viewList that initViewInfo builds from it.
    /// </summary>
    public class ViewInfo
    {
        public string id { get; set; }
        public string name { get; set; }
        public string short_name { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public int next_exp { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public string owner { get; set; }
        public string owner_name { get; set; }
        public string group { get; set; }
        public int check { get; set; }
        public string notice { get; set; }
        public LitJson.JsonData[] members { get; set; }
        public List<MemberInfo> viewList;
    }

    /// <summary>
    /// Describes two roles at once, with one set of fields suffixed 1 and a matching set suffixed
    /// 2.
    /// </summary>
    public class MarryInfo 
    {
        public int id { get; set; }
        public int state { get; set; }
        public string uid { get; set; }
        public string target { get; set; }
        public string role_name1 { get; set; }
        public int level1 { get; set; }
        public string mod1 { get; set; }
        public int quality1 { get; set; }
        public int pos1 { get; set; }
        public int online1 { get; set; }
        public string role_name2 { get; set; }
        public int level2 { get; set; }
        public string mod2 { get; set; }
        public int quality2 { get; set; }
        public int pos2 { get; set; }
        public int online2 { get; set; }
    }

    public class MarryData 
    {
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
        public string spouse { get; set; }
        public LitJson.JsonData[] list { get; set; }
        public List<MarryInfo> mList;
    }

}
