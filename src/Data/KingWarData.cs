/*
 * Turns raw LitJson messages into typed nested records and holds the results in public fields.
 * Each init method maps one message to a container class through the inherited json2info. It then
 * walks that container's raw JsonData array and maps each element into a typed list kept on the
 * same container. Every call assigns a new container, so lists built by an earlier call of the
 * same method are dropped. The init methods share no state and can run in any order, and
 * getColorByStar is a separate lookup from a star count to a bracketed tag string.
 */
using System.Collections.Generic;
using UnityEngine;

public class KingWarData : BaseData
{
    public int num1 { get; set; }
    public int num2 { get; set; }
    public int num3 { get; set; }
    public int round { get; set; }
    public int state { get; set; }
    public int check { get; set; }
    public int apply_end_time { get; set; }
    public string res1 { get; set; }
    public string res2 { get; set; }
    public string res3 { get; set; }

    /// <summary>
    /// Each of these stays null until its matching init method runs; every call of that method
    /// assigns a new object in its place.
    /// </summary>
    public LandRes landres;
    public GiftInfo gift;
    public LandInfo land;
    public AreaInfo area;
    public RaceInfo race;
    public AreaRank areaRank;
    public EmperorRank emperorRank;
    public RoleRank roleRank;
    public AreaReward areaReward;
    public EmperorReward emperorReward;
    public DetailMsg detailMsg;

    /// <summary>
    /// Filled by initEmperorLog straight from the message's list key, with no wrapper container
    /// around it.
    /// </summary>
    public List<EmperorLogInfo> logList;
    public RaceEventDetail eventDetail;

    /// <summary>
    /// The message must carry the list array, because land.list.Length is read with no null check.
    /// Elements are mapped in order, so landInfoList index i always matches list index i.
    /// </summary>
    public void initLandInfo(LitJson.JsonData msg)
    {
        land = json2info<LandInfo>(msg);
        land.landInfoList = new List<LandListInfo>();

        for (int i = 0; i < land.list.Length; i++)
        {
            LandListInfo info = json2info<LandListInfo>(land.list[i]);
            land.landInfoList.Add(info);
        }
    }

    /// <summary>
    /// Numbers the areas by position: after mapping, each entry's star is overwritten with its
    /// index plus one. The first element of lands gets star 1 and the fourth gets star 4, whatever
    /// star the message held for it. Reordering or filtering lands before this loop would change
    /// the star of every later entry.
    /// </summary>
    public void initAreaInfo(LitJson.JsonData msg)
    {
        area = json2info<AreaInfo>(msg);
        area.areaInfoList = new List<AreaListInfo>();

        // lands is read with no null check, so the message must carry it.
        for (int i = 0; i < area.lands.Count; i++)
        {
            AreaListInfo info = json2info<AreaListInfo>(area.lands[i]);
            info.star = i + 1;
            area.areaInfoList.Add(info);
        }
    }

    /// <summary>
    /// All seven typed lists are created before any guard, so after this call none of them is null.
    /// Each is only empty when its JSON field is absent, and callers can iterate without checking.
    /// Each raw field is handled on its own, so a missing race2 leaves race3 unaffected.
    /// </summary>
    public void initRaceInfo(LitJson.JsonData msg)
    {
        race = json2info<RaceInfo>(msg);

        race.cardList = new List<int>();
        race.eventList = new List<RaceEventInfo>();
        race.memberList = new List<RaceMemberInfo>();
        race.raceList1 = new List<RaceRaceInfo>();
        race.raceList2 = new List<RaceRaceInfo>();
        race.raceList3 = new List<RaceRaceInfo>();
        race.raceList4 = new List<RaceRaceInfo>();

        if (race.cards != null)
        {
            for (int i = 0; i < race.cards.Count; i++)
            {
                // Each card goes through its string form and Convert.ToInt32, which accepts a JSON
                // number or a numeric string. For example, a card of 12 or "12" both add 12, while
                // a non-numeric string throws FormatException.
                race.cardList.Add(System.Convert.ToInt32(race.cards[i].ToString()));
            }
        }

        if (race.events != null)
        {
            for (int i = 0; i < race.events.Count; i++)
            {
                RaceEventInfo info = json2info<RaceEventInfo>(race.events[i]);
                race.eventList.Add(info);
            }
        }

        if (race.list != null)
        {
            for (int i = 0; i < race.list.Count; i++)
            {
                RaceMemberInfo info = json2info<RaceMemberInfo>(race.list[i]);
                race.memberList.Add(info);
            }
        }

        // The four race fields fill four separate lists of the same element type, so race1 entries
        // land only in raceList1 and so on.
        if (race.race1 != null)
        {
            for (int i = 0; i < race.race1.Count; i++)
            {
                RaceRaceInfo info = json2info<RaceRaceInfo>(race.race1[i]);
                race.raceList1.Add(info);
            }
        }

        if (race.race2 != null)
        {
            for (int i = 0; i < race.race2.Count; i++)
            {
                RaceRaceInfo info = json2info<RaceRaceInfo>(race.race2[i]);
                race.raceList2.Add(info);
            }
        }

        if (race.race3 != null)
        {
            for (int i = 0; i < race.race3.Count; i++)
            {
                RaceRaceInfo info = json2info<RaceRaceInfo>(race.race3[i]);
                race.raceList3.Add(info);
            }
        }

        if (race.race4 != null)
        {
            for (int i = 0; i < race.race4.Count; i++)
            {
                RaceRaceInfo info = json2info<RaceRaceInfo>(race.race4[i]);
                race.raceList4.Add(info);
            }
        }
    }

    /// <summary>
    /// Reads the list key directly from the message, which must be present. logList is rebuilt from
    /// scratch on each call, keeping the message's order.
    /// </summary>
    public void initEmperorLog(LitJson.JsonData msg)
    {
        logList = new List<EmperorLogInfo>();

        for (int i = 0; i < msg["list"].Count; i++)
        {
            EmperorLogInfo info = json2info<EmperorLogInfo>(msg["list"][i]);
            logList.Add(info);
        }
    }

    /// <summary>
    /// Same pattern as initRaceInfo: the three typed lists always exist after this call and are
    /// empty when the matching field is missing.
    /// </summary>
    public void initGiftInfo(LitJson.JsonData msg)
    {
        gift = json2info<GiftInfo>(msg);

        gift.dailyList = new List<GiftDatlyInfo>();
        gift.luckcardList = new List<GiftLuckcardInfo>();
        gift.exchangeList = new List<GiftExchangeInfo>();

        if (gift.daily != null)
        {
            for (int i = 0; i < gift.daily.Count; i++)
            {
                GiftDatlyInfo info = json2info<GiftDatlyInfo>(gift.daily[i]);
                gift.dailyList.Add(info);
            }
        }

        if (gift.luckcard != null)
        {
            for (int i = 0; i < gift.luckcard.Count; i++)
            {
                GiftLuckcardInfo info = json2info<GiftLuckcardInfo>(gift.luckcard[i]);
                gift.luckcardList.Add(info);
            }
        }

        if (gift.exchange != null)
        {
            for (int i = 0; i < gift.exchange.Count; i++)
            {
                GiftExchangeInfo info = json2info<GiftExchangeInfo>(gift.exchange[i]);
                gift.exchangeList.Add(info);
            }
        }
    }

    /// <summary>
    /// Keeps only the mapped object, since RaceEventDetail has no raw arrays to expand.
    /// </summary>
    public void initEventDetail(LitJson.JsonData msg)
    {
        eventDetail = json2info<RaceEventDetail>(msg);
    }

    /// <summary>
    /// Both land and emperor are read without null checks, so the message must carry both arrays.
    /// Their entries go into separate lists but share the AreaRewardListInfo shape that
    /// initAreaReward also uses.
    /// </summary>
    public void initLandRes(LitJson.JsonData msg)
    {
        landres = json2info<LandRes>(msg);

        landres.landList = new List<AreaRewardListInfo>();
        landres.emperorList = new List<AreaRewardListInfo>();

        for (int i = 0; i < landres.land.Count; i++)
        {
            AreaRewardListInfo info = json2info<AreaRewardListInfo>(landres.land[i]);
            landres.landList.Add(info);
        }

        for (int i = 0; i < landres.emperor.Count; i++)
        {
            AreaRewardListInfo info = json2info<AreaRewardListInfo>(landres.emperor[i]);
            landres.emperorList.Add(info);
        }
    }

    /// <summary>
    /// Maps a star count to one of five bracketed tag strings by band: 10, 9, 7 to 8, 4 to 6, and 1
    /// to 3. For example, star 5 falls in the 4 to 6 band and star 8 in the 7 to 8 band. Zero,
    /// negatives and anything above 10 match no band and give string.Empty.
    /// </summary>
    public string getColorByStar(int star)
    {
        if (star == 10)
        {
            return "[ffc926]";
        }
        else if (star == 9)
        {
            return "[ff0808]";
        }
        else if (7 <= star && star <= 8)
        {
            return "[ff8c26]";
        }
        else if (4 <= star && star <= 6)
        {
            return "[d200ff]";
        }
        else if (1 <= star && star <= 3)
        {
            return "[00e4ff]";
        }
        return string.Empty;
    }

    /// <summary>
    /// This and the rank, reward and detail loaders after it share one shape. Each maps the
    /// container, always creates its typed list, then fills that list only when the raw list is
    /// present, keeping the raw order.
    /// </summary>
    public void initAreaRank(LitJson.JsonData msg)
    {
        areaRank = json2info<AreaRank>(msg);
        areaRank.ranklist = new List<AreaRankListinfo>();

        if (areaRank.list != null)
        {
            for (int i = 0; i < areaRank.list.Count; i++)
            {
                AreaRankListinfo info = json2info<AreaRankListinfo>(areaRank.list[i]);
                areaRank.ranklist.Add(info);
            }
        }
    }

    public void initEmperorList(LitJson.JsonData msg)
    {
        emperorRank = json2info<EmperorRank>(msg);
        emperorRank.emperorlist = new List<EmperorListinfo>();

        if (emperorRank.list != null)
        {
            for (int i = 0; i < emperorRank.list.Count; i++)
            {
                EmperorListinfo info = json2info<EmperorListinfo>(emperorRank.list[i]);
                emperorRank.emperorlist.Add(info);
            }
        }
    }

    public void initRoleRank(LitJson.JsonData msg)
    {
        roleRank = json2info<RoleRank>(msg);
        roleRank.roleranklist = new List<RoleRankListInfo>();

        if (roleRank.list != null)
        {
            for (int i = 0; i < roleRank.list.Count; i++)
            {
                RoleRankListInfo info = json2info<RoleRankListInfo>(roleRank.list[i]);
                roleRank.roleranklist.Add(info);
            }
        }
    }

    public void initAreaReward(LitJson.JsonData msg)
    {
        areaReward = json2info<AreaReward>(msg);
        areaReward.rewardlist = new List<AreaRewardListInfo>();

        if (areaReward.list != null)
        {
            for (int i = 0; i < areaReward.list.Count; i++)
            {
                AreaRewardListInfo info = json2info<AreaRewardListInfo>(areaReward.list[i]);
                areaReward.rewardlist.Add(info);
            }
        }
    }

    /// <summary>
    /// Each entry becomes an EmperorRewardListInfo, a separate type from the AreaRewardListInfo
    /// used for area rewards.
    /// </summary>
    public void initEmperorReward(LitJson.JsonData msg)
    {
        emperorReward = json2info<EmperorReward>(msg);
        emperorReward.rewardlist = new List<EmperorRewardListInfo>();

        if (emperorReward.list != null)
        {
            for (int i = 0; i < emperorReward.list.Count; i++)
            {
                EmperorRewardListInfo info = json2info<EmperorRewardListInfo>(emperorReward.list[i]);
                emperorReward.rewardlist.Add(info);
            }
        }

    }

    public void initDetailMsg(LitJson.JsonData msg)
    {
        detailMsg = json2info<DetailMsg>(msg);
        detailMsg.detaillsit = new List<DetailMsgListInfo>();

        if (detailMsg.list != null)
        {
            for (int i = 0; i < detailMsg.list.Count; i++)
            {
                DetailMsgListInfo info = json2info<DetailMsgListInfo>(detailMsg.list[i]);
                detailMsg.detaillsit.Add(info);
            }
        }
    }

    /// <summary>
    /// lands is the raw array from the message, and areaInfoList is its typed copy, built only by
    /// initAreaInfo.
    /// </summary>
    public class AreaInfo
    {
        public int areaid { get; set; }
        public LitJson.JsonData lands { get; set; }
        public List<AreaListInfo> areaInfoList;
    }

    /// <summary>
    /// star here is positional, assigned by initAreaInfo from the entry's index rather than read
    /// from the message.
    /// </summary>
    public class AreaListInfo
    {
        public int star { get; set; }
        public string name { get; set; }
        public int num { get; set; }
    }

    public class LandInfo
    {
        public int areaid { get; set; }
        public int star { get; set; }
        public string name { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// An array rather than a single JsonData, so initLandInfo iterates it with Length instead
        /// of Count.
        /// </summary>
        public LitJson.JsonData[] list { get; set; }
        public List<LandListInfo> landInfoList;
    }

    public class LandListInfo
    {
        public string id { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public string server { get; set; }
        public string union_short { get; set; }
    }

    /// <summary>
    /// The JsonData properties hold what the message sent. The plain fields below are the typed
    /// lists built from them by initRaceInfo, and they stay null if that method never runs.
    /// </summary>
    public class RaceInfo
    {
        public int areaid { get; set; }
        public int star { get; set; }
        public string name { get; set; }
        public int agree { get; set; }
        public int step { get; set; }
        public LitJson.JsonData events { get; set; }
        public LitJson.JsonData cards { get; set; }
        public LitJson.JsonData list { get; set; }
        public LitJson.JsonData race1 { get; set; }
        public LitJson.JsonData race2 { get; set; }
        public LitJson.JsonData race3 { get; set; }
        public LitJson.JsonData race4 { get; set; }

        /// <summary>
        /// Card values as integers, converted one by one from the cards array.
        /// </summary>
        public List<int> cardList;
        public List<RaceMemberInfo> memberList;
        public List<RaceEventInfo> eventList;
        public List<RaceRaceInfo> raceList1;
        public List<RaceRaceInfo> raceList2;
        public List<RaceRaceInfo> raceList3;
        public List<RaceRaceInfo> raceList4;
    }

    public class RaceMemberInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public string server { get; set; }
        public string union_short { get; set; }
        public int died { get; set; }
        public int good { get; set; }
        public int bad { get; set; }
    }

    public class RaceRaceInfo
    {
        public string uid { get; set; }
        public int winner { get; set; }
        public string combatid { get; set; }
    }

    public class EmperorLogInfo
    {
        public string uid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public string server { get; set; }
        public string union_name { get; set; }
        public string union_short { get; set; }
        public int round { get; set; }
        public int cpi { get; set; }
    }

    /// <summary>
    /// daily, luckcard and exchange are the raw arrays; the three typed lists below are built from
    /// them by initGiftInfo.
    /// </summary>
    public class GiftInfo
    {
        public int done { get; set; }
        public int rate { get; set; }
        public LitJson.JsonData daily { get; set; }
        public LitJson.JsonData luckcard { get; set; }
        public LitJson.JsonData exchange { get; set; }
        public List<GiftDatlyInfo> dailyList;
        public List<GiftLuckcardInfo> luckcardList;
        public List<GiftExchangeInfo> exchangeList;
    }

    public class GiftDatlyInfo
    {
        public string name { get; set; }
        public int state { get; set; }
        public int rate { get; set; }
    }

    public class GiftLuckcardInfo
    {
        public int id { get; set; }
        public int state { get; set; }
        public string res { get; set; }
    }

    public class GiftExchangeInfo
    {
        public int id { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public string res_extra { get; set; }
        public int num { get; set; }
        public int max { get; set; }
    }

    public class RaceEventInfo
    {
        public int id { get; set; }
        public int cid { get; set; }
    }

    public class RaceEventDetail
    {
        public int type { get; set; }
        public int id { get; set; }
        public string uid { get; set; }
        public int cid { get; set; }
        public string role_name { get; set; }
        public string mod { get; set; }
        public int quality { get; set; }
        public string sever { get; set; }
        public string union_short { get; set; }
        public int good { get; set; }
        public int bad { get; set; }
        public int done { get; set; }
    }

    /// <summary>
    /// Here the typed lists are properties rather than fields; initLandRes replaces both with new
    /// lists after mapping.
    /// </summary>
    public class LandRes
    {
        public LitJson.JsonData land { get; set; }
        public LitJson.JsonData emperor { get; set; }

        public List<AreaRewardListInfo> landList { get; set; }
        public List<AreaRewardListInfo> emperorList { get; set; }
    }

    public class AreaRank
    {
        public int areaid { get; set; }
        public int rank { get; set; }
        public int state { get; set; }
        public string union_name { get; set; }
        public string union_short { get; set; }
        public string server { get; set; }
        public int star { get; set; }
        public LitJson.JsonData list { get; set; }
        public List<AreaRankListinfo> ranklist;
    }

    public class AreaRankListinfo
    {
        public string union_name { get; set; }
        public string union_short { get; set; }
        public string server { get; set; }
        public string union_id { get; set; }
        public int star { get; set; }
        public int num { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
    }

    public class EmperorRank
    {
        public int rank { get; set; }
        public int state { get; set; }
        public LitJson.JsonData list { get; set; }
        public List<EmperorListinfo> emperorlist;
    }

    public class EmperorListinfo
    {
        public string role_name { get; set; }
        public string union_name { get; set; }
        public string union_short { get; set; }
        public string server { get; set; }
        public int num { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
    }

    public class RoleRank
    {
        public int rank { get; set; }
        public LitJson.JsonData list { get; set; }
        public List<RoleRankListInfo> roleranklist;
    }

    public class RoleRankListInfo
    {
        public string role_name { get; set; }
        public string mod { get; set; }
        public string server { get; set; }
        public string union_name { get; set; }
        public string union_short { get; set; }
        public string uid { get; set; }
        public int cpi { get; set; }
        public int rank { get; set; }
        public int areaid { get; set; }
        public int star { get; set; }
        public int emperor { get; set; }
        public int icon_ex { get; set; }
    }

    public class AreaReward
    {
        public LitJson.JsonData list { get; set; }
        public List<AreaRewardListInfo> rewardlist;
    }

    /// <summary>
    /// Shared by initAreaReward and both lists of initLandRes. start_rank and end_rank are kept as
    /// strings, so any numeric comparison needs a conversion first.
    /// </summary>
    public class AreaRewardListInfo
    {
        public int id { get; set; }
        public string start_rank { get; set; }
        public string end_rank { get; set; }
        public string res { get; set; }
    }

    public class EmperorReward
    {
        public LitJson.JsonData list { get; set; }
        public List<EmperorRewardListInfo> rewardlist;
    }

    /// <summary>
    /// Same members as AreaRewardListInfo but a separate type, so the two reward lists are not
    /// interchangeable.
    /// </summary>
    public class EmperorRewardListInfo
    {
        public int id { get; set; }
        public string start_rank { get; set; }
        public string end_rank { get; set; }
        public string res { get; set; }
    }

    /// <summary>
    /// Its typed list is filled by initDetailMsg in the order of the raw list.
    /// </summary>
    public class DetailMsg
    {
        public LitJson.JsonData list { get; set; }
        public List<DetailMsgListInfo> detaillsit;
    }

    public class DetailMsgListInfo
    {
        public string role_name { get; set; }
        public string mod { get; set; }
        public int star { get; set; }
    }
}
