/*
 * Holds the client-side state of many in-game activities, each received as LitJson JsonData and
 * turned into typed objects by its paired init method. Most init methods store the result of
 * json2info<T>(msg) in a field and then convert raw JsonData arrays or objects into an ArrayList,
 * List or Hashtable on the same object, so the raw and converted forms sit side by side. A few
 * update and check methods then read or patch those converted collections in place: wonder boxes,
 * active and meal entries, target entries, seven-day records and version ids. Several loaders
 * write into an object that another init creates, so that other init must run first:
 * initCardCollectCard, initGoldSignExchange, initComposeList and the festival calendar, gift and
 * shop loaders. Wonder progress is also mirrored into wonderTipList and reported through
 * update("wonderTip", ...).
 */
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;
/// <summary>
/// Each public field below stays null until its matching init method runs. Every init assigns a
/// fresh reference to its field, so a second message for the same activity discards the collections
/// built from the first one.
/// </summary>
public class ActivityData : BaseData
{
    public ActGoblinInfo actgoblin;
    public ActiveInfo activeInfo;
    public MealInfo mealInfo;
    public TargetInfo targetInfo;
    public WonderInfo wonderInfo;
    public Act2dayInfo nextInfo;
    public FirstPayInfo firstInfo;
    public InviteInfo inviteInfo;
    public VersionInfo versionInfo;
    public Act7dayInfo day7Info;
    public ActManyGoldInfo actManyGoldInfo;
    public ActTimeLimit actTimeLimit;

    public int wonderTip { get; set; }
    public int firstTip { get; set; }
    public int mealTip { get; set; }

    /// <summary>
    /// Keyed by wonder activity id (a string), with that activity's state as the value. initWonder
    /// rebuilds it from scratch, and updateWonder sets an entry to 1 once a box's num reaches its
    /// max.
    /// </summary>
    public Hashtable wonderTipList { get; set; }

    public RechargeInfo rechargeInfo;
    public ActBeta actBeta;
    public ActRankInfo actRank;
    public ActCrazy7Info actCrazy7Info;
    public ActGudie actGuide;
    public ActCat actCat;
    public ActCatchupInfo actCatchupInfo;
    public ActMagicGirl actMagicGirl;
    public ActForever actForever;
    public ActSpecialInfo actSpecialInfo;
    public ActGoldenHero actGoldHero;
    public ActRedData actRedInfo;
    public ActPayOnce actPayOnce;
    public ActPayMore actPayMore;
    public ActHeroBank actHeroBank;
    public ActMall actMall;
    public ActMallSpecial actMallSpecial;
    public LuckCard luckCard;
    public CardCollect cardCollect;
    public ActUpdate actUpdate;
    /// <summary>
    /// Holds the VoteData set by initVoteInfo.
    /// </summary>
    public VoteData getinfo;
    public GoldSignData goldSign;
    public ActHeroLimit actHeroLimit;
    public ActFestival actFestival;
    public ActAnniversarytDayInfo actAnniversarytDayInfo;
    public ActAnniversarytredTip actAnniversarytredTip;
    public ActAnniversarytExchangeInfo actAnniversarytExchangeInfo;
    public ShareData shareData;

    /// <summary>
    /// Filled only by json2info in initActGoblin. list stays raw JsonData and has no converted
    /// form.
    /// </summary>
    public class ActGoblinInfo
    {
        public int num { get; set; }
        public int buy { get; set; }
        public JsonData list { get; set; }
    }

    /// <summary>
    /// One reward box of a wonder activity. updateWonder overwrites num and max, and treats num
    /// &gt;= max as reaching the goal.
    /// </summary>
    public class WonderBox
    {
        public string id { get; set; }
        public string desc { get; set; }
        public string res { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int done { get; set; }
        public int order { get; set; }
    }

    /// <summary>
    /// One wonder activity. Its id is the key used in wonderTipList, and updateWonder searches its
    /// box array by box id.
    /// </summary>
    public class WonderList
    {
        public string id { get; set; }

        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }

        /// <summary>
        /// The @ prefix lets the C# keyword short be used as a property name.
        /// </summary>
        public string @short { get; set; }
        public string title { get; set; }
        public string desc { get; set; }
        public string icon { get; set; }
        public int daily { get; set; }
        public int order { get; set; }
        public int state { get; set; }

        public WonderBox[] box { get; set; }
    }

    /// <summary>
    /// list is the raw JSON array. wonderList is a plain field that initWonder builds, holding
    /// WonderList objects in the same order as list.
    /// </summary>
    public class WonderInfo
    {
        public ArrayList wonderList;
        public JsonData list { get; set; }
    }

    public void initActGoblin(JsonData msg)
    {
        this.actgoblin = this.json2info<ActGoblinInfo>(msg);
    }

    /// <summary>
    /// Rebuilds wonderInfo, its wonderList and wonderTipList together, so tips from an earlier
    /// message are dropped even for activities that are still present.
    /// </summary>
    public void initWonder(JsonData msg)
    {
        this.wonderInfo = this.json2info<WonderInfo>(msg);
        this.wonderInfo.wonderList = new ArrayList();
        this.wonderTipList = new Hashtable();
        // An empty serialised list ends the method here, leaving the new wonderList and
        // wonderTipList empty. list itself must not be null, because ToJson is called on it.
        if (string.IsNullOrEmpty(this.wonderInfo.list.ToJson()))
            return;
        for (int i = 0; i < this.wonderInfo.list.Count; i++)
        {
            WonderList info = this.json2info<WonderList>(this.wonderInfo.list[i]);
            // A repeated id keeps the state of its last occurrence. update is called once per
            // activity with that activity's state.
            this.wonderTipList[info.id] = info.state;
            this.update("wonderTip", info.state);
            this.wonderInfo.wonderList.Add(info);
        }
    }

    /// <summary>
    /// Finds box boxId inside activity actId and stores its new progress. Example: num 5 and max 5
    /// sets wonderTipList[actId] to 1 and calls update("wonderTip", 1). num 3 and max 5 stores the
    /// numbers and returns without touching the tip. An unknown actId or boxId changes nothing.
    /// </summary>
    public void updateWonder(string actId, string boxId, int num, int max)
    {
        for (int i = 0; i < this.wonderInfo.wonderList.Count; i++)
        {
            WonderList info = (WonderList)this.wonderInfo.wonderList[i];
            if (info.id != actId)
                continue;

            // info.box must be non-null for every activity whose id matches actId.
            for (int j = 0; j < info.box.Length; j++)
            {
                if (info.box[j].id != boxId) continue;
                info.box[j].num = num;
                info.box[j].max = max;
                if (info.box[j].num >= info.box[j].max)
                {
                    this.wonderTipList[info.id] = 1;
                    this.update("wonderTip", 1);
                }
                else
                {
                    // This return ends the whole method, not just the inner loop, so no later
                    // activity with the same actId is visited.
                    return;
                }
                // After a full box only the inner loop stops. The outer loop goes on, and any
                // later activity is skipped unless its id also equals actId.
                break;
            }
        }
    }

    /// <summary>
    /// Filled entirely by json2info in initRankInfo. ranks is keyed by string and receives no
    /// post-processing.
    /// </summary>
    public class ActRankInfo
    {
        public Act act { get; set; }
        public Dictionary<string, RankInfo> ranks { get; set; }
    }

    public class RankInfo
    {
        public string id { get; set; }
        public int rank { get; set; }
        public int state { get; set; }

        public string desc { get; set; }
        public int enable { get; set; }
        public int order { get; set; }
        public string title { get; set; }
        public string title_short { get; set; }
    }

    /// <summary>
    /// getList is built by initActive from list and holds ActiveList entries paired with their
    /// Cache.ActActiveList record. box and point are kept as delivered.
    /// </summary>
    public class ActiveInfo
    {
        public ArrayList getList;

        public JsonData[] list { get; set; }
        public int[] box { get; set; }
        public int point { get; set; }
    }

    public class ActiveList
    {
        /// <summary>
        /// Not part of the message: initActive fills it from Cache.ActActiveList, using id as the
        /// key.
        /// </summary>
        public act_active actInfo;

        public int id { get; set; }
        public int num { get; set; }
        public int max { get; set; }
    }

    public void initRankInfo(JsonData msg)
    {
        this.actRank = this.json2info<ActRankInfo>(msg);
    }

    public void initActive(JsonData msg)
    {
        // Reassigning activeInfo and then creating getList keeps getList non-null even when list
        // is missing, so updateActive can still loop over it.
        this.activeInfo = this.json2info<ActiveInfo>(msg);
        this.activeInfo.getList = new ArrayList();
        if (this.activeInfo.list == null) return;
        for (int i = 0; i < this.activeInfo.list.Length; i++)
        {
            ActiveList listInfo = this.json2info<ActiveList>(this.activeInfo.list[i]);
            // The cache lookup uses the int id as the key, and the result is cast to act_active.
            listInfo.actInfo = (act_active)Cache.ActActiveList[listInfo.id];
            this.activeInfo.getList.Add(listInfo);
        }
    }

    /// <summary>
    /// Removes the first getList entry whose id equals oldId. Breaking right after Remove stops the
    /// loop from walking the shifted list. When nothing matches, getList is left unchanged.
    /// </summary>
    public void updateActive(int oldId)
    {
        for (int i = 0; i < this.activeInfo.getList.Count; i++)
        {
            ActiveList listInfo = (ActiveList)this.activeInfo.getList[i];
            if (listInfo.id == oldId)
            {
                this.activeInfo.getList.Remove(listInfo);
                break;
            }
        }
    }

    /// <summary>
    /// list is a JSON object whose keys are meal ids. getList holds one MealList per key, and the
    /// values in list are ignored.
    /// </summary>
    public class MealInfo
    {
        public ArrayList getList;

        public JsonData list { get; set; }
        public int online { get; set; }
        public int tips { get; set; }
    }

    public class MealList
    {
        public int id { get; set; }
    }

    public void initMeal(JsonData msg)
    {
        this.mealInfo = this.json2info<MealInfo>(msg);
        this.mealInfo.getList = new ArrayList();
        if (this.mealInfo.list == null) return;
        // The cast to IDictionary works because JsonData implements it. It requires list to hold a
        // JSON object.
        foreach (DictionaryEntry item in (IDictionary)this.mealInfo.list)
        {
            MealList listInfo = new MealList();
            // Keys arrive as strings, so key "2" becomes id 2. A non-numeric key makes
            // Convert.ToInt32 throw FormatException.
            listInfo.id = Convert.ToInt32(item.Key.ToString());
            this.mealInfo.getList.Add(listInfo);
        }
    }

    /// <summary>
    /// Linear search over getList. Returns true when id was one of the keys loaded by initMeal or
    /// was swapped in by updateMeal.
    /// </summary>
    public bool checkMealGet(int id)
    {
        for (int i = 0; i < this.mealInfo.getList.Count; i++)
        {
            MealList Item = (MealList)this.mealInfo.getList[i];
            if (Item.id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Replaces the getList entry whose id is oldId with listInfo, keeping its position. The loop
    /// bound is the count of the raw list, which matches getList's size only while getList still
    /// holds one entry per key. mealInfo.list must be non-null.
    /// </summary>
    public void updateMeal(MealList listInfo, int oldId)
    {
        for (int i = 0; i < this.mealInfo.list.Count; i++)
        {
            MealList Item = (MealList)this.mealInfo.getList[i];
            if (Item.id == oldId)
            {
                this.mealInfo.getList[i] = listInfo;
                break;
            }
        }
    }

    /// <summary>
    /// 目标礼包数据
    /// </summary>
    public class TargetInfo
    {
        /// <summary>
        /// Built by initTarget. Each TargetList carries its act_target_gift row from
        /// Cache.ActTargetGiftList.
        /// </summary>
        public ArrayList getList;

        public JsonData list { get; set; }
        public int end_time { get; set; }
    }

    public class TargetList
    {
        /// <summary>
        /// initTarget assigns this from the cache by id after json2info has run.
        /// </summary>
        public act_target_gift target_info;
        public int id { get; set; }
        public int num { get; set; }
        public int max { get; set; }
    }

    public void initTarget(JsonData msg)
    {
        // A null list leaves getList empty but non-null. Otherwise each raw item is converted, and
        // its gift row is attached in the same order.
        this.targetInfo = this.json2info<TargetInfo>(msg);
        this.targetInfo.getList = new ArrayList();
        if (this.targetInfo.list == null) return;
        for (int i = 0; i < this.targetInfo.list.Count; i++)
        {
            TargetList listInfo = this.json2info<TargetList>(this.targetInfo.list[i]);
            listInfo.target_info = (act_target_gift)Cache.ActTargetGiftList[listInfo.id];
            this.targetInfo.getList.Add(listInfo);
        }
    }

    /// <summary>
    /// The same in-place swap as updateMeal. The bound is targetInfo.list.Count, which relies on
    /// getList having exactly one entry per raw item. The first entry with oldId is replaced.
    /// </summary>
    public void updateTarget(TargetList listInfo, int oldId)
    {
        for (int i = 0; i < this.targetInfo.list.Count; i++)
        {
            TargetList Item = (TargetList)this.targetInfo.getList[i];
            if (Item.id == oldId)
            {
                this.targetInfo.getList[i] = listInfo;
                break;
            }
        }
    }

    /// <summary>
    /// 双休福利数据
    /// </summary>
    public class Act2dayInfo
    {
        public int days { get; set; }
        public int state { get; set; }
    }

    public void initNextInfo(JsonData msg)
    {
        this.nextInfo = this.json2info<Act2dayInfo>(msg);
    }

    /// <summary>
    /// 七日登录数据
    /// </summary>
    public class Act7dayInfo
    {
        public int days { get; set; }
        public int close { get; set; }
        /// <summary>
        /// A JSON object keyed by day number as text. checkGet tests only whether a key exists, so
        /// the stored value does not matter.
        /// </summary>
        public JsonData list { get; set; }
    }

    public void init7DayInfo(JsonData msg)
    {
        this.day7Info = this.json2info<Act7dayInfo>(msg);
    }

    /// <summary>
    /// Records a day locally by adding its number as a text key: day 3 stores list["3"] = 1. A null
    /// list is first replaced with a new JsonData. day7Info itself must already be set by
    /// init7DayInfo.
    /// </summary>
    public void update7DayInfo(int day)
    {
        if (day7Info.list == null) day7Info.list = new JsonData();
        day7Info.list[day + string.Empty] = 1;
    }

    /// <summary>
    /// Returns false when day7Info or its list is missing. Otherwise each key is parsed to int and
    /// compared, so key "3" matches day 3.
    /// </summary>
    public bool checkGet(int day)
    {
        if (day7Info != null && day7Info.list != null)
        {
            foreach (DictionaryEntry item in (IDictionary)day7Info.list)
            {
                int id = Convert.ToInt32(item.Key.ToString());
                if (id == day)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// 首充礼包数据
    /// </summary>
    public class FirstPayInfo
    {
        public int state { get; set; }
        public int expire { get; set; }
    }

    public void initFirstInfo(JsonData msg)
    {
        this.firstInfo = this.json2info<FirstPayInfo>(msg);
    }


    /// <summary>
    /// 邀请活动数据
    /// </summary>
    public class InviteInfo
    {
        public string code { get; set; }
        public int count { get; set; }
    }

    public void initInviteInfo(JsonData msg)
    {
        this.inviteInfo = this.json2info<InviteInfo>(msg);
    }

    public class VersionList
    {
        public int id { get; set; }
    }

    public class VersionInfo
    {
        /// <summary>
        /// The version ids that getVersionState searches.
        /// </summary>
        public int[] list { get; set; }
    }

    public void initVersionInfo(JsonData msg)
    {
        versionInfo = json2info<VersionInfo>(msg);
    }

    /// <summary>
    /// Linear search that returns true when id appears in versionInfo.list. Both versionInfo and
    /// its list must be set, because neither is null-checked.
    /// </summary>
    public bool getVersionState(int id)
    {
        for (int i = 0; i < this.versionInfo.list.Length; i++)
        {
            if (versionInfo.list[i] == id) return true;
        }
        return false;
    }


    public class ActManyGoldInfo
    {
        public int vip { get; set; }
        public int days { get; set; }
        /// <summary>
        /// Kept as raw JsonData; no converted form is built for it.
        /// </summary>
        public JsonData list { get; set; }
    }

    public void initActManyGold(JsonData msg)
    {
        actManyGoldInfo = json2info<ActManyGoldInfo>(msg);
    }

    // 限时神将信息
    public class ActTimeLimit
    {
        public int card { get; set; }
        public int done { get; set; }
        public int gift { get; set; }
        public int firstpay { get; set; }
    }

    public void initActTimeLimit(JsonData msg)
    {
        actTimeLimit = json2info<ActTimeLimit>(msg);
    }

    // 新手指引弹层活动信息
    public class ActGudie
    {
        public int arena_id { get; set; }
        public int arena_rank { get; set; }
        public int cpi { get; set; }         // 首充产品ID
    }

    public void initActGuide(JsonData msg)
    {
        actGuide = json2info<ActGudie>(msg);
    }

    /// <summary>
    /// 增加一个月卡的数据信息的时候一定要同步添加RechargeCards表的数据信息
    /// </summary>

    public class RechargeInfo
    {
        /// <summary>
        /// logs maps text keys to ints as delivered by json2info.
        /// </summary>
        public Dictionary<string, int> logs { get; set; }
        public VipCard[] cards { get; set; }

        /// <summary>
        /// Created at declaration and filled by initVipCard, with cards keyed by their id as a
        /// boxed int. Lookups therefore need an int key, because a string key of the same digits is
        /// a different Hashtable key.
        /// </summary>
        public Hashtable cardList = new Hashtable();
    }

    /// <summary>
    /// Builds rechargeInfo and indexes its cards by id. cards must be present, since its Length is
    /// read without a null check.
    /// </summary>
    public void initVipCard(JsonData msg)
    {
        this.rechargeInfo = this.json2info<RechargeInfo>(msg);
        for (int i = 0; i < this.rechargeInfo.cards.Length; i++)
        {
            VipCard card = this.rechargeInfo.cards[i];
            // Hashtable.Add throws ArgumentException when two cards share an id.
            this.rechargeInfo.cardList.Add(card.id, card);//本地储存
        }
    }

    public class ActCat
    {
        public int level { get; set; }
        public int exp { get; set; }
        public int num { get; set; }
        public int crit { get; set; }
    }

    public void initActCat(JsonData msg)
    {
        actCat = json2info<ActCat>(msg);
    }

    public class ActBeta
    {
        public int beta { get; set; }
        public int beta_pay { get; set; }
        public int beta_gold { get; set; }
    }

    public void initActBeta(JsonData msg)
    {
        actBeta = json2info<ActBeta>(msg);
    }

    /// <summary>
    /// One monthly card entry from the message, stored both in cards and in cardList under its id.
    /// </summary>
    public class VipCard
    {
        public int id { get; set; }
        public int expire { get; set; }
        public int gift { get; set; }
        public int daily { get; set; }
    }

    public class ActCrazy7Info
    {
        /// <summary>
        /// Built by initActCrazy7Info, mapping each entry's id (a boxed int) to its ActCrazy7List.
        /// </summary>
        public Hashtable actCrazy7List;
        public int reg { get; set; }
        public int day { get; set; }
        public int item { get; set; }
        public int done { get; set; }
        public JsonData[] list { get; set; }
        public ArrayList item_tips { get; set; }  //[nItemTip,nItemIndex,HeroId],
        public ArrayList task_tips { get; set; }  //[nTaskTip,nTaskIndex]
    }

    public class ActCrazy7List
    {
        public int id { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
    }

    public void initActCrazy7Info(JsonData msg)
    {
        // list must be non-null. A duplicate id in it makes Hashtable.Add throw.
        this.actCrazy7Info = this.json2info<ActCrazy7Info>(msg);
        this.actCrazy7Info.actCrazy7List = new Hashtable();
        for (int i = 0; i < this.actCrazy7Info.list.Length; i++)
        {
            ActCrazy7List listInfo = this.json2info<ActCrazy7List>(this.actCrazy7Info.list[i]);
            int id = (int)this.actCrazy7Info.list[0][0];
            this.actCrazy7Info.actCrazy7List.Add(listInfo.id, listInfo);
        }
    }

    public class ActCatchupInfo
    {
        public int level_hi { get; set; }
        public int level { get; set; }
    }

    public void initActCatchupInfo(JsonData msg)
    {
        actCatchupInfo = this.json2info<ActCatchupInfo>(msg);
    }

    /// <summary>
    /// The JsonData members hold the raw message. The four collections are created at declaration
    /// and filled by initActMagicGirl: charsList, itemsList and buyList copy the chars, items and
    /// buy objects, and girlsList holds the girls array as ints.
    /// </summary>
    public class ActMagicGirl
    {
        public string id { get; set; }
        public string name { get; set; }
        public int type { get; set; }
        public string skin { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        public JsonData chars { get; set; }
        public string exchange_req { get; set; }
        public string exchange_res { get; set; }
        public string res_1 { get; set; }
        public string res_2 { get; set; }
        public string res_3 { get; set; }
        public string npc_1 { get; set; }
        public string npc_2 { get; set; }
        public string npc_3 { get; set; }
        public int cpi_1 { get; set; }
        public int cpi_2 { get; set; }
        public int cpi_3 { get; set; }
        public JsonData items { get; set; }
        public JsonData[] girls { get; set; }
        public int num { get; set; }
        public JsonData buy { get; set; }

        public Hashtable charsList = new Hashtable();
        public Hashtable itemsList = new Hashtable();
        public Hashtable buyList = new Hashtable();
        public List<int> girlsList = new List<int>();
    }

    /// <summary>
    /// chars, items and buy must be JSON objects and girls an array of integers, and none is
    /// null-checked. The Hashtables keep the JSON property names as keys and the JsonData values
    /// unconverted.
    /// </summary>
    public void initActMagicGirl(JsonData msg)
    {
        actMagicGirl = json2info<ActMagicGirl>(msg);
        foreach (DictionaryEntry item in (IDictionary)actMagicGirl.chars)
        {
            actMagicGirl.charsList.Add(item.Key, item.Value);
        }
        foreach (DictionaryEntry item in (IDictionary)actMagicGirl.items)
        {
            actMagicGirl.itemsList.Add(item.Key, item.Value);
        }
        foreach (DictionaryEntry item in (IDictionary)actMagicGirl.buy)
        {
            actMagicGirl.buyList.Add(item.Key, item.Value);
        }
        for (int i = 0; i < actMagicGirl.girls.Length; i++)
        {
            // The explicit (int) conversion of each JsonData needs an integer value in that entry.
            actMagicGirl.girlsList.Add((int)actMagicGirl.girls[i]);
        }
    }

    public class ActForever
    {
        public int state { get; set; }
        public int end_time { get; set; }
        public JsonData[] logs { get; set; }
        /// <summary>
        /// Created at declaration and filled by initActForever from logs.
        /// </summary>
        public List<string> logList = new List<string>();
    }

    public void initActForever(JsonData msg)
    {
        // logs must be present, and each entry must hold a string for the (string) conversion.
        actForever = json2info<ActForever>(msg);
        for (int i = 0; i < actForever.logs.Length; i++)
        {
            actForever.logList.Add((string)actForever.logs[i]);
        }
    }

    //遍地英雄
    public class ActGoldenHero
    {
        public int end_time { get; set; }

        /// <summary>
        /// Raw array converted into actGoldHeroInfoList by initActGoldHero.
        /// </summary>
        public JsonData[] list { get; set; }
        public List<ActGoldHeroInfo> actGoldHeroInfoList;
    }

    public class ActGoldHeroInfo
    {
        public int index { get; set; }
        public string name { get; set; }
        public string title { get; set; }
        public int heroid { get; set; }
        public string desc { get; set; }
        public string res { get; set; }
        public int state { get; set; }
    }

    public void initActGoldHero(LitJson.JsonData msg)
    {
        // list must be non-null. Each item becomes an ActGoldHeroInfo, in the same order as the
        // array.
        this.actGoldHero = this.json2info<ActGoldenHero>(msg);
        this.actGoldHero.actGoldHeroInfoList = new List<ActGoldHeroInfo>();
        for (int i = 0; i < this.actGoldHero.list.Length; i++)
        {
            ActGoldHeroInfo listInfo = this.json2info<ActGoldHeroInfo>(this.actGoldHero.list[i]);
            this.actGoldHero.actGoldHeroInfoList.Add(listInfo);
        }
    }

    //活动活动礼包
    public class ActBoxInfo
    {
        public int start { get; set; }
        public int end { get; set; }
        public string res { get; set; }
        public string first { get; set; }
    }

    public class Act
    {
        public string id { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        /// <summary>
        /// Keys are text and each value is a list of ActBoxInfo, all filled directly by json2info.
        /// </summary>
        public Dictionary<string, List<ActBoxInfo>> box { get; set; }
    }

    //活动指定道具
    public class ActSpecialList
    {
        public int index { get; set; }
        public string menu { get; set; }
        public string item { get; set; }
        public string desc { get; set; }
        public int gold { get; set; }
        public int discount { get; set; }
        public string res { get; set; }
    }

    public class ActSpecialAct
    {
        public string id { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        public LitJson.JsonData[] list { get; set; }
        /// <summary>
        /// Not part of the message: initActSpecialInfo builds it from list.
        /// </summary>
        public List<ActSpecialList> itemList;
    }

    public class ActSpecialInfo
    {
        public int index { get; set; }
        public JsonData count { get; set; }
        public ActSpecialAct act { get; set; }
    }

    /// <summary>
    /// Both act and act.list must be present in the message, because neither is null-checked. Items
    /// keep their array order in itemList.
    /// </summary>
    public void initActSpecialInfo(LitJson.JsonData msg)
    {
        this.actSpecialInfo = this.json2info<ActSpecialInfo>(msg);
        this.actSpecialInfo.act.itemList = new List<ActSpecialList>();
        for (int i = 0; i < this.actSpecialInfo.act.list.Length; i++)
        {
            this.actSpecialInfo.act.itemList.Add(this.json2info<ActSpecialList>(this.actSpecialInfo.act.list[i]));
        }
    }

    //红包活动
    public class ActRedInfo
    {
        public int index { get; set; }
        public string res { get; set; }
        public int red_id { get; set; }
        public int red_num { get; set; }
        public int pay_id { get; set; }
        public int done { get; set; }
        public string res_ex { get; set; }
        public string req { get; set; }
    }

    public class ActRedData
    {
        public int end_time { get; set; }
        public JsonData[] list { get; set; }
        /// <summary>
        /// Rebuilt by initActRedData from list, one ActRedInfo per raw item.
        /// </summary>
        public List<ActRedInfo> redList { get; set; }
    }

    /// <summary>
    /// list must be non-null. Each call replaces redList as a whole.
    /// </summary>
    public void initActRedData(LitJson.JsonData value)
    {
        this.actRedInfo = this.json2info<ActRedData>(value);
        this.actRedInfo.redList = new List<ActRedInfo>();
        for (int i = 0; i < this.actRedInfo.list.Length; i++)
        {
            this.actRedInfo.redList.Add(this.json2info<ActRedInfo>(this.actRedInfo.list[i]));
        }

    }

    //一次性充值满额奖赏
    public class ActPayOnce
    {
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        public JsonData[] list { get; set; }
        /// <summary>
        /// Rebuilt from list by initActPayOnce.
        /// </summary>
        public List<ActPayOnceInfo> payOnceList { get; set; }
    }

    public class ActPayOnceInfo
    {
        public int id { get; set; }
        public int pay_id { get; set; }
        public int amount { get; set; }
        public int state { get; set; }
        public string res { get; set; }
    }

    /// <summary>
    /// list must be non-null. Entries keep their order, so index i in payOnceList matches list[i].
    /// </summary>
    public void initActPayOnce(LitJson.JsonData value)
    {
        this.actPayOnce = this.json2info<ActPayOnce>(value);
        this.actPayOnce.payOnceList = new List<ActPayOnceInfo>();
        for (int i = 0; i < this.actPayOnce.list.Length; i++)
        {
            this.actPayOnce.payOnceList.Add(this.json2info<ActPayOnceInfo>(this.actPayOnce.list[i]));
        }
    }

    //累计充值满额奖赏
    public class ActPayMore
    {
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        public JsonData[] list { get; set; }
        /// <summary>
        /// Rebuilt from list by initActPayMore.
        /// </summary>
        public List<ActPayMoreInfo> payMoreList { get; set; }
    }

    public class ActPayMoreInfo
    {
        public int id { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
        public string res { get; set; }
    }

    /// <summary>
    /// Same conversion as initActPayOnce, here producing ActPayMoreInfo entries. list must be
    /// non-null.
    /// </summary>
    public void initActPayMore(LitJson.JsonData value)
    {
        this.actPayMore = this.json2info<ActPayMore>(value);
        this.actPayMore.payMoreList = new List<ActPayMoreInfo>();
        for (int i = 0; i < this.actPayMore.list.Length; i++)
        {
            this.actPayMore.payMoreList.Add(this.json2info<ActPayMoreInfo>(this.actPayMore.list[i]));
        }
    }

    //英雄礼包
    public class ActHeroBank
    {
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int close_time { get; set; }
        public JsonData[] list { get; set; }
        /// <summary>
        /// Rebuilt from list by initActHeroBank.
        /// </summary>
        public List<ActHeroBankInfo> heroBankList { get; set; }
    }

    public class ActHeroBankInfo
    {
        public int day { get; set; }
        public int value { get; set; }
        public int state { get; set; }
        public string res { get; set; }
    }

    /// <summary>
    /// list must be non-null. Each raw item becomes one ActHeroBankInfo, in the same order.
    /// </summary>
    public void initActHeroBank(LitJson.JsonData value)
    {
        this.actHeroBank = this.json2info<ActHeroBank>(value);
        this.actHeroBank.heroBankList = new List<ActHeroBankInfo>();
        for (int i = 0; i < this.actHeroBank.list.Length; i++)
        {
            this.actHeroBank.heroBankList.Add(this.json2info<ActHeroBankInfo>(this.actHeroBank.list[i]));
        }
    }

    //限时活动商场
    public class ActMall
    {
        public int start_time { get; set; }
        public int end_time { get; set; }
        public string title { get; set; }
        public string desc { get; set; }
        public string icon { get; set; }
        public JsonData[] list { get; set; }
        /// <summary>
        /// Rebuilt from list by initActMall.
        /// </summary>
        public List<ActMallInfo> actMallList { get; set; }
    }

    public class ActMallInfo
    {
        public int id { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public int total { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int discount { get; set; }
        public string desc { get; set; }
    }

    /// <summary>
    /// list must be non-null. The converted list is recreated on each call, so earlier item counts
    /// are lost.
    /// </summary>
    public void initActMall(LitJson.JsonData value)
    {
        this.actMall = this.json2info<ActMall>(value);
        this.actMall.actMallList = new List<ActMallInfo>();
        for (int i = 0; i < this.actMall.list.Length; i++)
        {
            this.actMall.actMallList.Add(this.json2info<ActMallInfo>(this.actMall.list[i]));
        }
    }

    //累计充值商场
    public class ActMallSpecial
    {
        public int start_time { get; set; }
        public int end_time { get; set; }
        /// <summary>
        /// Unlike ActMall, list here is a single JsonData, so it is walked with Count and an index
        /// and must hold a JSON array.
        /// </summary>
        public JsonData list { get; set; }
        public List<ActMallSpecialInfo> actMallSpecialList;
    }

    public class ActMallSpecialInfo
    {
        public int id { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public int total { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int discount { get; set; }
        public string desc { get; set; }
    }

    /// <summary>
    /// list must be non-null and an array. Each element becomes an ActMallSpecialInfo.
    /// </summary>
    public void initActMallSpecial(LitJson.JsonData msg)
    {
        this.actMallSpecial = this.json2info<ActMallSpecial>(msg);
        this.actMallSpecial.actMallSpecialList = new List<ActMallSpecialInfo>();
        for (int i = 0; i < this.actMallSpecial.list.Count; i++)
        {
            this.actMallSpecial.actMallSpecialList.Add(this.json2info<ActMallSpecialInfo>(this.actMallSpecial.list[i]));
        }
    }

    /// <summary>
    /// 平台数据-分享活动
    /// </summary>
    public class ShareInfo
    {
        public int id { get; set; }
        public string name { get; set; }
        public string res { get; set; }
        /// <summary>
        /// num and max are strings here, unlike the int counters elsewhere in this class, so they
        /// must be parsed before any numeric comparison.
        /// </summary>
        public string num { get; set; }
        public string max { get; set; }
        public int state { get; set; }
        public string desc_1 { get; set; }
        public string desc_2 { get; set; }
    }

    public class ShareData
    {
        public string url { get; set; }
        public string image { get; set; }
        public LitJson.JsonData[] list { get; set; }
        public List<ShareInfo> shareList;
    }

    /// <summary>
    /// list must be non-null. shareList mirrors its order.
    /// </summary>
    public void initShareData(JsonData msg)
    {
        this.shareData = this.json2info<ShareData>(msg);
        this.shareData.shareList = new List<ShareInfo>();
        for (int i = 0; i < this.shareData.list.Length; i++)
        {
            this.shareData.shareList.Add(this.json2info<ShareInfo>(this.shareData.list[i]));
        }
    }

    //许愿抽卡
    public class LuckCard
    {
        public string req { get; set; }
        public int id { get; set; }
        public int pay_id { get; set; }
        public string res { get; set; }
        public string res_extra { get; set; }
        public int count { get; set; }
        public LitJson.JsonData[] logs { get; set; }
        /// <summary>
        /// Built by initLuckCard from logs. wishList is built from wish.
        /// </summary>
        public List<string> logsList;
        public LitJson.JsonData[] wish { get; set; }
        public List<LuckCardWishInfo> wishList;
    }

    public class LuckCardWishInfo
    {
        public int type { get; set; }
        public string role_name { get; set; }
        public int quality { get; set; }
        public string text { get; set; }
        public int time { get; set; }
    }

    /// <summary>
    /// Both logs and wish must be present, because neither array is null-checked.
    /// </summary>
    public void initLuckCard(JsonData msg)
    {
        this.luckCard = this.json2info<LuckCard>(msg);
        luckCard.logsList = new List<string>();
        luckCard.wishList = new List<LuckCardWishInfo>();
        for (int i = 0; i < this.luckCard.logs.Length; i++)
        {
            // ToString is used rather than a (string) conversion, so an entry is turned into text
            // instead of being required to hold a string.
            luckCard.logsList.Add(luckCard.logs[i].ToString());
        }
        for (int i = 0; i < this.luckCard.wish.Length; i++)
        {
            LuckCardWishInfo wishInfo = this.json2info<LuckCardWishInfo>(this.luckCard.wish[i]);
            luckCard.wishList.Add(wishInfo);
        }
    }

    /// <summary>
    /// list is converted into mainList. show holds one card object that initCardCollectCard
    /// converts into cardInfo.
    /// </summary>
    public class CardCollect
    {
        public LitJson.JsonData[] list { get; set; }
        public LitJson.JsonData show { get; set; }
        public List<CardCollectListInfo> mainList;
        public CardCollectCardInfo cardInfo;
    }

    public class CardCollectListInfo
    {
        public int id { get; set; }
        public int urgent { get; set; }
        public int tips { get; set; }
        public int end_time { get; set; }
    }

    public class CardCollectCardInfo
    {
        public int id { get; set; }
        public int day { get; set; }
        public int daily { get; set; }
        public int done { get; set; }

        public LitJson.JsonData list { get; set; }
        /// <summary>
        /// Built from the keys of list. Only the keys are kept, and each is converted to int.
        /// </summary>
        public List<int> dayList;
    }

    /// <summary>
    /// list and show must both be present in the message.
    /// </summary>
    public void initCardCollect(LitJson.JsonData msg)
    {
        this.cardCollect = this.json2info<CardCollect>(msg);
        this.cardCollect.mainList = new List<CardCollectListInfo>();
        for (int i = 0; i < this.cardCollect.list.Length; i++)
        {
            CardCollectListInfo listInfo = this.json2info<CardCollectListInfo>(this.cardCollect.list[i]);
            this.cardCollect.mainList.Add(listInfo);
        }
        // Runs last because initCardCollectCard writes into this.cardCollect, which must already
        // be assigned.
        this.initCardCollectCard(this.cardCollect.show);
    }
    /// <summary>
    /// Can also be called on its own to refresh cardInfo, but only after initCardCollect has
    /// created cardCollect. Keys of list become dayList ints, so key "4" gives 4. A null list
    /// leaves dayList empty.
    /// </summary>
    public void initCardCollectCard(JsonData msg)
    {
        this.cardCollect.cardInfo = this.json2info<CardCollectCardInfo>(msg);
        this.cardCollect.cardInfo.dayList = new List<int>();
        if (cardCollect.cardInfo.list != null)
        {
            foreach (DictionaryEntry item in (IDictionary)this.cardCollect.cardInfo.list)
            {
                object key = item.Key;
                object value = item.Value;
                this.cardCollect.cardInfo.dayList.Add(Convert.ToInt32(key));
            }
        }
    }

    // 时光徽章活动信息
    //"actInfo": {"id": "12", "title": "", "content": "",
    //"res": "Resources\/activity\/icon\/advert_1.jpg", "version": 2, "state": 1}

    public class ActUpdate
    {
        public string id { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public string res { get; set; }
        public int version { get; set; }
        public int state { get; set; }
    }

    public void initActUpdate(JsonData msg)
    {
        this.actUpdate = this.json2info<ActUpdate>(msg);
    }

    // 抽卡初始化
    public class LuckCardStart
    {
        public int id { get; set; }
    }

    //vote
    public class VoteData
    {
        public string id { get; set; }
        public string title { get; set; }
        public string resinfo { get; set; }
        public string info { get; set; }
        public int version { get; set; }
        public int state { get; set; }
        public int end_time { get; set; }
    }

    public void initVoteInfo(JsonData msg)
    {
        this.getinfo = this.json2info<VoteData>(msg);
    }

    //gold sgin
    public class GoldSignData
    {
        public string id { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
        public int day { get; set; }  //已签天数
        public int kind { get; set; }  //签到类型
        public int wish_num { get; set; }
        public string wish_req { get; set; }
        public LitJson.JsonData wish_list { get; set; }
        public LitJson.JsonData sign { get; set; }
        public LitJson.JsonData pro_sign { get; set; }
        public LitJson.JsonData pro_gift { get; set; }
        public LitJson.JsonData active { get; set; }
        public LitJson.JsonData recharge { get; set; }


        /// <summary>
        /// Each list is derived from the raw section above it. exchangeList alone is filled by
        /// initGoldSignExchange instead of initGoldSign.
        /// </summary>
        public List<GoldSignWish> wishList;
        public List<GoldSignSign> signList;
        public List<int> prosignList;
        public List<GoldSignGift> giftList;
        public List<GoldSignActive> activeList;
        public List<GoldSignRecharge> rechargeList;
        public List<GoldSignExchange> exchangeList;
    }

    public class GoldSignWish
    {
        public int id { get; set; }
        public string res { get; set; }
        public int done { get; set; }
    }

    public class GoldSignSign
    {
        public int day { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public int state { get; set; }
    }

    public class GoldSignGift
    {
        public int id { get; set; }
        public int type { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public int state { get; set; }
    }

    public class GoldSignActive
    {
        public int id { get; set; }
        public string desc { get; set; }
        public string res { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
    }

    public class GoldSignRecharge
    {
        public int id { get; set; }
        public int pay_id { get; set; }
        public int amount { get; set; }
        public int state { get; set; }
        public string res { get; set; }
    }

    public class GoldSignExchange
    {
        public int id { get; set; }
        public string req { get; set; }
        public string res { get; set; }
        public int total { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int discount { get; set; }
        public string des { get; set; }
    }

    /// <summary>
    /// msg is the exchange array itself, not a wrapper object. goldSign must exist, and because
    /// initGoldSign reassigns goldSign, the exchange list has to be loaded after it.
    /// </summary>
    public void initGoldSignExchange(JsonData msg)
    {
        this.goldSign.exchangeList = new List<GoldSignExchange>();
        for (int i = 0; i < msg.Count; i++)
        {
            GoldSignExchange exchange = this.json2info<GoldSignExchange>(msg[i]);
            this.goldSign.exchangeList.Add(exchange);
        }
    }

    /// <summary>
    /// Creates every list except exchangeList before reading the sections, so a missing section
    /// leaves its list empty rather than null.
    /// </summary>
    public void initGoldSign(JsonData msg)
    {
        this.goldSign = this.json2info<GoldSignData>(msg);
        this.goldSign.wishList = new List<GoldSignWish>();
        this.goldSign.signList = new List<GoldSignSign>();
        this.goldSign.prosignList = new List<int>();
        this.goldSign.giftList = new List<GoldSignGift>();
        this.goldSign.activeList = new List<GoldSignActive>();
        this.goldSign.rechargeList = new List<GoldSignRecharge>();
        if (this.goldSign.wish_list != null)
        {
            for (int i = 0; i < this.goldSign.wish_list.Count; i++)
            {
                GoldSignWish wish = this.json2info<GoldSignWish>(this.goldSign.wish_list[i]);
                this.goldSign.wishList.Add(wish);
            }
        }
        if (this.goldSign.sign != null)
        {
            for (int i = 0; i < this.goldSign.sign.Count; i++)
            {
                GoldSignSign sign = this.json2info<GoldSignSign>(this.goldSign.sign[i]);
                this.goldSign.signList.Add(sign);
            }
        }
        if (this.goldSign.pro_sign != null)
        {
            for (int i = 0; i < this.goldSign.pro_sign.Count; i++)
            {
                // Each entry is parsed through its text form, so both the number 5 and the string
                // "5" give 5.
                this.goldSign.prosignList.Add(Convert.ToInt32(this.goldSign.pro_sign[i].ToString()));
            }
        }
        if (this.goldSign.pro_gift != null)
        {
            for (int i = 0; i < this.goldSign.pro_gift.Count; i++)
            {
                GoldSignGift gift = this.json2info<GoldSignGift>(this.goldSign.pro_gift[i]);
                this.goldSign.giftList.Add(gift);
            }
        }
        if (this.goldSign.active != null)
        {
            for (int i = 0; i < this.goldSign.active.Count; i++)
            {
                GoldSignActive active = this.json2info<GoldSignActive>(this.goldSign.active[i]);
                this.goldSign.activeList.Add(active);
            }
        }
        if (this.goldSign.recharge != null)
        {
            for (int i = 0; i < this.goldSign.recharge.Count; i++)
            {
                GoldSignRecharge recharge = this.json2info<GoldSignRecharge>(this.goldSign.recharge[i]);
                this.goldSign.rechargeList.Add(recharge);
            }
        }
    }

    public class ActHeroLimit
    {
        public int id { get; set; }
        public int start_time { get; set; }
        public int end_time { get; set; }
        public string name { get; set; }
        public int quality { get; set; }
        public LitJson.JsonData show_list { get; set; }
        public LitJson.JsonData hero_list { get; set; }
        public LitJson.JsonData combine_list { get; set; }
        public int ticket_origin { get; set; }
        public int ticket_discount { get; set; }
        public int gold_origin { get; set; }
        public int gold_discount { get; set; }
        public LitJson.JsonData logs { get; set; }

        /// <summary>
        /// Derived by initActHeroLimit from the matching JsonData fields. logsList can later be
        /// replaced by initComposeList.
        /// </summary>
        public List<int> showList;
        public List<int> heroList;
        public List<int> combineList;
        public List<string> logsList;

    }

    /// <summary>
    /// Replaces actHeroLimit.logsList with the text of each element of msg, which must be an array.
    /// actHeroLimit must already be set by initActHeroLimit.
    /// </summary>
    public void initComposeList(JsonData msg)
    {
        this.actHeroLimit.logsList = new List<string>();
        for (int i = 0; i < msg.Count; i++)
        {
            actHeroLimit.logsList.Add(msg[i].ToString());
        }
    }

    public void initActHeroLimit(JsonData msg)
    {
        // Each raw list is null-checked, and every converted list is created first, so a missing
        // section leaves an empty list.
        this.actHeroLimit = this.json2info<ActHeroLimit>(msg);
        this.actHeroLimit.showList = new List<int>();
        this.actHeroLimit.heroList = new List<int>();
        this.actHeroLimit.combineList = new List<int>();
        this.actHeroLimit.logsList = new List<string>();
        if ( this.actHeroLimit.show_list != null)
        {
            for (int i = 0; i <  this.actHeroLimit.show_list.Count; i++)
            {
                // Numeric ids are parsed from their text, so "12" and 12 both become 12.
                actHeroLimit.showList.Add(Convert.ToInt32(actHeroLimit.show_list[i].ToString()));
            }
        }
        if (this.actHeroLimit.hero_list != null)
        {
            for (int i = 0; i < this.actHeroLimit.hero_list.Count; i++)
            {
                actHeroLimit.heroList.Add(Convert.ToInt32(actHeroLimit.hero_list[i].ToString()));
            }
        }
        if (this.actHeroLimit.combine_list != null)
        {
            for (int i = 0; i < this.actHeroLimit.combine_list.Count; i++)
            {
                actHeroLimit.combineList.Add(Convert.ToInt32(actHeroLimit.combine_list[i].ToString()));
            }
        }
        if (this.actHeroLimit.logs != null)
        {
            for (int i = 0; i < this.actHeroLimit.logs.Count; i++)
            {
                actHeroLimit.logsList.Add(actHeroLimit.logs[i].ToString());
            }
        }
    }

    public class ActFestival
    {
        /// <summary>
        /// Filled by initActFestivalCalendar, initActFestivalGift and initActFestivalShop. Each of
        /// these writes into the object that initActFestival stores, so initActFestival must come
        /// first. Calling it again replaces that object.
        /// </summary>
        public ActFestivalCalendar canlendar;
        public ActFestivalGift gift;
        public ActFestivalShop shop;
        public string id { get; set; }
        public string title { get; set; }
        public string desc { get; set; }
        public string start_time { get; set; }
        public string end_time { get; set; }
    }

    public class ActFestivalCalendar
    {
        public string title { get; set; }
        public string today { get; set; }
        public int space { get; set; }
        public LitJson.JsonData calendar { get; set; }  //在这里保存的是每日任务是在那几天
        public LitJson.JsonData daily { get; set; }  //这个是每日任务保存每天的签到状态
        public LitJson.JsonData counter { get; set; }   //记录累计签到任务每天的签到任务
        public LitJson.JsonData daily_done { get; set; }  //每日签到的状态记录
        public LitJson.JsonData counter_done { get; set; }  //累计签到状态记录
        public int total { get; set; }
        public LitJson.JsonData list { get; set; }  //祈愿的任务

        public List<string> calendarList;
        /// <summary>
        /// dailyList is keyed by string and counterList by int. prayList is keyed by string with
        /// int values. Lookups must use the same key type, because a boxed 3 and "3" are different
        /// Hashtable keys.
        /// </summary>
        public Hashtable dailyList;
        public Hashtable counterList;
        public List<string> dailyDoneList;
        public List<int> counterDoneList;
        public Hashtable prayList;
    }

    public class ActFestivalGift
    {
        public LitJson.JsonData list { get; set; }  //礼品片列表
        public LitJson.JsonData cards {get;set;}  //已领取的礼品成员
        public LitJson.JsonData done { get; set; }

        public List<string> giftList;
        public List<int> cardList;
        public List<int> doneList;
    }

    public class ActFestivalShop
    {
        public LitJson.JsonData list { get; set; }

        public List<ActFestivalShopDetail> shopList;  
    }

    public class ActFestivalShopDetail
    {
        public int id { get; set; }
        public string desc { get; set; }
        public string req { get; set; }    //需求的类型
        public string res { get; set; }     //兑换的类型
        public int num { get; set; }       //现在兑换的数量
        public int max { get; set; }      //最大兑换数量
        public int discount { get; set; }      //兑换折扣
        public int total { get; set; }     //依次兑换需要的数量
    }

    //消夏之旅
    public class ActAnniversarytDayInfo
    {
        public int lastDay { get; set; }  //活动最后一天日期
        public int day { get; set; }
        public string actId { get; set; }  //活动Id
        public JsonData[] list { get; set; }
        public List<ActAnniversaryList> actAnniversaryList { get; set; }
    }

    public class ActAnniversaryList
    {
        public int id { get; set; }
        public int num { get; set; }
        public int max { get; set; }
        public int state { get; set; }
    }

    //消夏之旅兑换数据
    public class ActAnniversarytExchangeInfo
    {
        public JsonData[] list { get; set; }
        public List<ActAnniversaryExchangeList> actAnniversaryExchangeList { get; set; }
    }

    public class ActAnniversaryExchangeList
    {
        public int id { get; set; }
        public int num { get; set; }
    }

    //消夏之旅红点
    public class ActAnniversarytredTip
    {
        public JsonData[] list { get; set; }
        public List<ActAnniversaryredTipList> actAnniversaryredTipList { get; set; }
    }

    public class ActAnniversaryredTipList
    {
        public int day { get; set; }
        public int state { get; set; }
    }

    public void initActFestival(JsonData msg)
    {
        this.actFestival = this.json2info<ActFestival>(msg);
    }

    /// <summary>
    /// No section is null-checked, so calendar, daily, counter, daily_done, counter_done and list
    /// must all be present. daily, counter and list must be JSON objects; the others must be
    /// arrays.
    /// </summary>
    public void initActFestivalCalendar(LitJson.JsonData msg)
    {
        this.actFestival.canlendar = this.json2info<ActFestivalCalendar>(msg);
        ActFestivalCalendar canlendar = this.actFestival.canlendar;
        canlendar.calendarList = new List<string>();
        canlendar.dailyList = new Hashtable();
        canlendar.counterList = new Hashtable();
        canlendar.dailyDoneList = new List<string>();
        canlendar.counterDoneList = new List<int>();
        canlendar.prayList = new Hashtable();

        for (int i = 0; i < canlendar.calendar.Count; i++)
        {
            string day = canlendar.calendar[i].ToString();
            canlendar.calendarList.Add(day);
        }

        // Enumerating the JsonData through IDictionary yields each property name as the key and
        // its JsonData as the value. Both are stored as text.
        IDictionary dailys = canlendar.daily;
        IDictionaryEnumerator enum_dailys = dailys.GetEnumerator();

        while (enum_dailys.MoveNext())
        {
            string Key = enum_dailys.Key.ToString();
            string Value = enum_dailys.Value.ToString();
            canlendar.dailyList.Add(Key, Value);
        }

        IDictionary sum_dailys = canlendar.counter;
        IDictionaryEnumerator enum_sum_dailys = sum_dailys.GetEnumerator();

        while (enum_sum_dailys.MoveNext())
        {
            // Counter keys are parsed, so "7" becomes int 7, and values are kept as text.
            // Hashtable.Add throws if two keys parse to the same number, such as "7" and "07".
            int Key = Convert.ToInt32(enum_sum_dailys.Key.ToString());
            string Value = enum_sum_dailys.Value.ToString();
            canlendar.counterList.Add(Key, Value);
        }

        for (int i = 0; i < canlendar.daily_done.Count; i++)
        {
            string day = canlendar.daily_done[i].ToString();
            canlendar.dailyDoneList.Add(day);
        }

        for (int i = 0; i < canlendar.counter_done.Count; i++)
        {
            int daily = Convert.ToInt32(canlendar.counter_done[i].ToString());
            canlendar.counterDoneList.Add(daily);
        }

        IDictionary prayQuests = canlendar.list;
        IDictionaryEnumerator enum_prayQuests = prayQuests.GetEnumerator();

        while (enum_prayQuests.MoveNext())
        {
            string Key = enum_prayQuests.Key.ToString();
            // Pray values are parsed to int from their text. A non-numeric value makes
            // Convert.ToInt32 throw.
            int Value = Convert.ToInt32(enum_prayQuests.Value.ToString());
            canlendar.prayList.Add(Key, Value);
        }

    }

    /// <summary>
    /// list, cards and done are all read without null checks. list entries are kept as text, while
    /// cards and done need integer entries for the explicit (int) conversions.
    /// </summary>
    public void initActFestivalGift(LitJson.JsonData msg)
    {
        this.actFestival.gift = this.json2info<ActFestivalGift>(msg);
        ActFestivalGift gift = this.actFestival.gift;
        gift.giftList = new List<string>();
        gift.cardList = new List<int>();
        gift.doneList = new List<int>();
        for (int i = 0; i < gift.list.Count; i++)
        {
            string day = gift.list[i].ToString();
            gift.giftList.Add(day);
        }
        for (int i = 0; i < gift.cards.Count;i++ )
        {
            int cardId = (int)gift.cards[i];
            gift.cardList.Add(cardId);
        }
        for (int i = 0; i < gift.done.Count; i++)
        {
            int doneId = (int)gift.done[i];
            gift.doneList.Add(doneId);
        }
    }

    /// <summary>
    /// list must be a non-null JSON array. Each element becomes an ActFestivalShopDetail, in array
    /// order.
    /// </summary>
    public void initActFestivalShop(LitJson.JsonData msg)
    {
        this.actFestival.shop = this.json2info<ActFestivalShop>(msg);
        ActFestivalShop shop = this.actFestival.shop;
        shop.shopList = new List<ActFestivalShopDetail>();
        for(int i = 0; i < shop.list.Count; i++)
        {
            ActFestivalShopDetail shopDetail = this.json2info<ActFestivalShopDetail>(shop.list[i]);
            shop.shopList.Add(shopDetail);
        }
    }

    /// <summary>
    /// A missing list is allowed and leaves actAnniversaryList empty but non-null.
    /// </summary>
    public void initAnniversaryInfo(LitJson.JsonData msg)
    {
        this.actAnniversarytDayInfo = this.json2info<ActAnniversarytDayInfo>(msg);
        this.actAnniversarytDayInfo.actAnniversaryList = new List<ActAnniversaryList>();
        if (this.actAnniversarytDayInfo.list != null)
        {
            for (int i = 0; i < this.actAnniversarytDayInfo.list.Length; i++)
            {
                this.actAnniversarytDayInfo.actAnniversaryList.Add(this.json2info<ActAnniversaryList>(this.actAnniversarytDayInfo.list[i]));
            }
        }
    }

    /// <summary>
    /// Unlike the day-info and tip loaders, this one has no null check, so list must be present.
    /// </summary>
    public void initActAnniversaryExchangeInfo(LitJson.JsonData msg)
    {
        this.actAnniversarytExchangeInfo = this.json2info<ActAnniversarytExchangeInfo>(msg);
        this.actAnniversarytExchangeInfo.actAnniversaryExchangeList = new List<ActAnniversaryExchangeList>();
        for (int i = 0; i < this.actAnniversarytExchangeInfo.list.Length; i++)
        {
            this.actAnniversarytExchangeInfo.actAnniversaryExchangeList.Add(this.json2info<ActAnniversaryExchangeList>(this.actAnniversarytExchangeInfo.list[i]));
        }
    }

    /// <summary>
    /// A missing list leaves actAnniversaryredTipList empty. Each element becomes an entry holding
    /// a day and its state.
    /// </summary>
    public void initAnniversaryTip(LitJson.JsonData msg)
    {
        this.actAnniversarytredTip = this.json2info<ActAnniversarytredTip>(msg);
        this.actAnniversarytredTip.actAnniversaryredTipList = new List<ActAnniversaryredTipList>();
        if (this.actAnniversarytredTip.list != null)
        {
            for (int i = 0; i < this.actAnniversarytredTip.list.Length; i++)
            {
                this.actAnniversarytredTip.actAnniversaryredTipList.Add(this.json2info<ActAnniversaryredTipList>(this.actAnniversarytredTip.list[i]));
            }
        }
    }
}
