/*
 * Holds the game's configuration tables as they arrive from the network and turns them into lookup
 * collections on demand. Raw UTF-8 bytes are stored per table name with setSegment. getSegment
 * parses a table once with LitJson and then drops the bytes, so each name can be read only one
 * time and any later read returns null. The typed properties therefore read their segment on first
 * access and keep the result in a private field: simple tables go through getJsonData into a
 * CacheWrap keyed by one column, and the others are mapped row by row with json2info into a
 * Hashtable. A few helpers search or group those collections, and the static Instance is available
 * only after InitCache has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;
using System.Text;
using Expression;

/// <summary>
/// Derives from JsonData, yet keeps all of its table data in its own fields: the raw byte table,
/// one lazily filled field per typed table, and the static instance set by InitCache.
/// </summary>
public class CacheData : JsonData
{

    /// <summary>
    /// Maps a table name to the byte array passed to setSegment. An entry lives only until
    /// getSegment parses it, so this table holds only the segments nobody has read yet.
    /// </summary>
    private Hashtable _cacheRawData = new Hashtable();		//网络原始数据
    /// <summary>
    /// Each raw accessor here calls getSegment, which removes the bytes: the first read returns the
    /// parsed JsonData and every later read returns null. Most of these names are also read by a
    /// typed property further down. Whichever of the two reads first takes the data, so only one of
    /// them should be used for a given table.
    /// </summary>
    public JsonData combat_types
    {
        get { return getSegment("combat_types"); }
    }
    public JsonData string_filters
    {
        get { return getSegment("string_filters"); }
    }
    public JsonData buff_info
    {
        get { return getSegment("buff_info"); }
    }
    public JsonData buff_type
    {
        get { return getSegment("buff_type"); }
    }
    public JsonData hero_exp
    {
        get { return getSegment("hero_exp"); }
    }
    public JsonData hero_info
    {
        get { return getSegment("hero_info"); }
    }
    public JsonData item_info
    {
        get { return getSegment("item_info"); }
    }
    public JsonData merge_gem
    {
        get { return getSegment("merge_gem"); }
    }
    public JsonData monster_info
    {
        get { return getSegment("monster_info"); }
    }
    public JsonData quest_info
    {
        get { return getSegment("quest_info"); }
    }
    public JsonData scout_info
    {
        get { return getSegment("scout_info"); }
    }
    public JsonData scout_buy_place
    {
        get { return getSegment("scout_buy_place"); }
    }
    /// <summary>
    /// Shares the "setting" segment with SettingInfo: once this property has been read, SettingInfo
    /// finds no segment, and the reverse holds as well.
    /// </summary>
    public JsonData setting
    {
        get { return getSegment("setting"); }
    }
    /// <summary>
    /// Shares "skill_info" with SkillInfo, so reading this raw form first leaves the typed skill
    /// table with nothing to load.
    /// </summary>
    public JsonData skill_info
    {
        get { return getSegment("skill_info"); }
    }
    public JsonData hero_awake
    {
        get { return getSegment("hero_awake"); }
    }
    public JsonData hero_awake_merge
    {
        get { return getSegment("hero_awake_merge"); }
    }
    public JsonData hero_cap_level
    {
        get { return getSegment("hero_cap_level"); }
    }
    public JsonData hero_awake_appraise
    {
        get { return getSegment("hero_awake_appraise"); }
    }
    public JsonData hero_awake_level
    {
        get { return getSegment("hero_awake_level"); }
    }
    public JsonData hero_upgrade
    {
        get { return getSegment("hero_upgrade"); }
    }
    public JsonData hero_num
    {
        get { return getSegment("hero_num"); }
    }
    public JsonData hero_comment
    {
        get { return getSegment("hero_comment"); }
    }
    public JsonData equip_exchange_refresh
    {
        get { return getSegment("equip_exchange_refresh"); }
    }
    public JsonData equip_index
    {
        get { return getSegment("equip_index"); }
    }
    public JsonData main
    {
        get { return getSegment("main"); }
    }
    public JsonData main_area
    {
        get { return getSegment("main_area"); }
    }
    public JsonData main_event
    {
        get { return getSegment("main_event"); }
    }
    public JsonData friendship_exchange
    {
        get { return getSegment("friendship_exchange"); }
    }
    public JsonData friendship_award
    {
        get { return getSegment("friendship_award"); }
    }
    public JsonData friendship_refresh
    {
        get { return getSegment("friendship_refresh"); }
    }
    public JsonData dungeon
    {
        get { return getSegment("dungeon"); }
    }
    public JsonData dungeon_event
    {
        get { return getSegment("dungeon_event"); }
    }
    public JsonData dungeon_play
    {
        get { return getSegment("dungeon_play"); }
    }
    public JsonData role_levelup_exp
    {
        get { return getSegment("role_levelup_exp"); }
    }
    public JsonData deposit
    {
        get { return getSegment("deposit"); }
    }
    public JsonData mall
    {
        get { return getSegment("mall"); }
    }
    public JsonData gift_sign_add
    {
        get { return getSegment("gift_sign_add"); }
    }
    public JsonData gift_sign_in
    {
        get { return getSegment("gift_sign_in"); }
    }
    public JsonData ladder
    {
        get { return getSegment("ladder"); }
    }
    public JsonData ladder_rank_reward
    {
        get { return getSegment("ladder_rank_reward"); }
    }
    public JsonData arena_info
    {
        get { return getSegment("arena_info"); }
    }
    public JsonData arena_num_pay
    {
        get { return getSegment("arena_num_pay"); }
    }
    public JsonData arena_box_pay
    {
        get { return getSegment("arena_box_pay"); }
    }
    public JsonData arena_rank_reward
    {
        get { return getSegment("arena_rank_reward"); }
    }
    public JsonData treasure_info
    {
        get { return getSegment("treasure_info"); }
    }
    public JsonData treasure_formation
    {
        get { return getSegment("treasure_formation"); }
    }
    public JsonData league_info
    {
        get { return getSegment("league_info"); }
    }
    public JsonData league_boss
    {
        get { return getSegment("league_boss"); }
    }
    public JsonData league_donate
    {
        get { return getSegment("league_donate"); }
    }
    public JsonData league_gift
    {
        get { return getSegment("league_gift"); }
    }
    public JsonData league_gift_pay
    {
        get { return getSegment("league_gift_pay"); }
    }
    public JsonData league_godness_info
    {
        get { return getSegment("league_godness_info"); }
    }
    public JsonData league_godness_level
    {
        get { return getSegment("league_godness_level"); }
    }
    public JsonData league_level
    {
        get { return getSegment("league_level"); }
    }
    public JsonData league_position
    {
        get { return getSegment("league_position"); }
    }
    public JsonData league_war_city
    {
        get { return getSegment("league_war_city"); }
    }
    public JsonData league_war_glory
    {
        get { return getSegment("league_war_glory"); }
    }
    public JsonData league_war_rank_reward
    {
        get { return getSegment("league_war_rank_reward"); }
    }
    public JsonData league_war_list
    {
        get { return getSegment("league_war_list"); }
    }
    public JsonData league_war_bonus_pay
    {
        get { return getSegment("league_war_bonus_pay"); }
    }
    public JsonData league_war_life
    {
        get { return getSegment("league_war_life"); }
    }
    public JsonData summon_info
    {
        get { return getSegment("summon_info"); }
    }
    public JsonData act_goblin_shop
    {
        get { return getSegment("act_goblin_shop"); }
    }
    public JsonData act_goblin_shop_refresh
    {
        get { return getSegment("act_goblin_shop_refresh"); }
    }
    public JsonData menus
    {
        get { return getSegment("menus"); }
    }
    public JsonData act_active
    {
        get { return getSegment("act_active"); }
    }
    public JsonData act_active_box
    {
        get { return getSegment("act_active_box"); }
    }
    public JsonData act_seven_day
    {
        get { return getSegment("act_seven_day"); }
    }
    public JsonData act_target_gift
    {
        get { return getSegment("act_target_gift"); }
    }
    public JsonData act_vip_reward
    {
        get { return getSegment("act_vip_reward"); }
    }
    public JsonData act_meal
    {
        get { return getSegment("act_meal"); }
    }
    public JsonData act_level_gift
    {
        get { return getSegment("act_level_gift"); }
    }
    public JsonData act_week_card_bonus
    {
        get { return getSegment("act_week_card_bonus"); }
    }
    public JsonData so_many_gold
    {
        get { return getSegment("so_many_gold"); }
    }
    public JsonData act_bubble_up
    {
        get { return getSegment("act_bubble_up"); }
    }
    public JsonData release_logs
    {
        get { return getSegment("release_logs"); }
    }
    public JsonData hero_collect_info
    {
        get { return getSegment("hero_collect_info"); }
    }
    public JsonData hero_collect_chapter
    {
        get { return getSegment("hero_collect_chapter"); }
    }
    public JsonData hero_collect_count
    {
        get { return getSegment("hero_collect_count"); }
    }
    /// <summary>
    /// Unlike the array-shaped segments, this one is consumed as a JSON object;
    /// HeroCollectInfoIndexsList walks its key/value pairs.
    /// </summary>
    public JsonData hero_collect_info_indexs
    {
        get { return getSegment("hero_collect_info_indexs"); }
    }
    public JsonData hero_collect_reward
    {
        get { return getSegment("hero_collect_reward"); }
    }
    public JsonData guide
    {
        get { return getSegment("guide"); }
    }
    public JsonData guide_trigger
    {
        get { return getSegment("guide_trigger"); }
    }
    public JsonData enemy_evaluate
    {
        get { return getSegment("enemy_evaluate"); }
    }
    public JsonData scout_refresh_pay
    {
        get { return getSegment("scout_refresh_pay"); }
    }
    public JsonData ladder_card
    {
        get { return getSegment("ladder_card"); }
    }
    public JsonData weapon_type_info
    {
        get { return getSegment("weapon_type_info"); }
    }
    public JsonData weapon_type_level
    {
        get { return getSegment("weapon_type_level"); }
    }
    public JsonData weapon_type_bonus
    {
        get { return getSegment("weapon_type_bonus"); }
    }
    public JsonData league_war_event
    {
        get { return getSegment("league_war_event"); }
    }
    public JsonData fb_chapter
    {
        get { return getSegment("fb_chapter"); }
    }
    public JsonData fb_search
    {
        get { return getSegment("fb_search"); }
    }
    public JsonData fb_event
    {
        get { return getSegment("fb_event"); }
    }
    public JsonData chat_robot
    {
        get { return getSegment("chat_robot"); }
    }
    public JsonData loading_tips
    {
        get { return getSegment("loading_tips"); }
    }
    public JsonData weapon_type_change
    {
        get { return getSegment("weapon_type_change"); }
    }
    public JsonData hero_awake_skill_level
    {
        get { return getSegment("hero_awake_skill_level"); }
    }
    /// <summary>
    /// Competes with PayInfo for the same segment; PayInfo builds its Hashtable from whatever this
    /// accessor has not already taken.
    /// </summary>
    public JsonData pay_info
    {
        get { return getSegment("pay_info"); }
    }
    public JsonData error_code
    {
        get { return getSegment("error_code"); }
    }
    public JsonData vip
    {
        get { return getSegment("vip"); }
    }
    public JsonData act_active_day
    {
        get { return getSegment("act_active_day"); }
    }
    public JsonData act_active_new
    {
        get { return getSegment("act_active_new"); }
    }
    public JsonData close_beta_reward
    {
        get { return getSegment("close_beta_reward"); }
    }
    public JsonData act_seven_new
    {
        get { return getSegment("act_seven_new"); }
    }
    public JsonData act_guide
    {
        get { return getSegment("act_guide"); }
    }
    public JsonData act_guide_key
    {
        get { return getSegment("act_guide_key"); }
    }
    public JsonData act_neko
    {
        get { return getSegment("act_neko"); }
    }
    public JsonData act_neko_price
    {
        get { return getSegment("act_neko_price"); }
    }
    public JsonData league_war_cd_pay
    {
        get { return getSegment("league_war_cd_pay"); }
    }
    public JsonData red_packet
    {
        get { return getSegment("red_packet"); }
    }
    public JsonData union_position
    {
        get { return getSegment("union_position"); }
    }
    public JsonData hero_strategy
    {
        get { return getSegment("hero_strategy"); }
    }
    public JsonData hero_strategy_des
    {
        get { return getSegment("hero_strategy_des"); }
    }
    public JsonData union_donate
    {
        get { return getSegment("union_donate"); }
    }
    public JsonData union_war_shop
    {
        get { return getSegment("union_war_shop"); }
    }
    public JsonData union_war_shop_refresh
    {
        get { return getSegment("union_war_shop_refresh"); }
    }
    public JsonData union_tournament_reward
    {
        get { return getSegment("union_tournament_reward"); }
    }
    public JsonData union_war_land
    {
        get { return getSegment("union_war_land"); }
    }
    public JsonData union_war_land_reward
    {
        get { return getSegment("union_war_land_reward"); }
    }
    public JsonData union_war_rank_reward
    {
        get { return getSegment("union_war_rank_reward"); }
    }
    public JsonData union_war_card
    {
        get { return getSegment("union_war_card"); }
    }
    public JsonData union_level
    {
        get { return getSegment("union_level"); }
    }
    public JsonData act_magical_girl_buy
    {
        get { return getSegment("act_magical_girl_buy"); }
    }
    public JsonData new_equip_compose
    {
        get { return getSegment("new_equip_compose"); }
    }
    public JsonData new_equip_decompose
    {
        get { return getSegment("new_equip_decompose"); }
    }
    public JsonData new_equip_exchange
    {
        get { return getSegment("new_equip_exchange"); }
    }
    public JsonData new_equip_guide
    {
        get { return getSegment("new_equip_guide"); }
    }
    public JsonData hero_level_bonus
    {
        get { return getSegment("hero_level_bonus"); }
    }
    public JsonData new_equip_bonus
    {
        get { return getSegment("new_equip_bonus"); }
    }
    public JsonData act_luck_card_bonus
    {
        get { return getSegment("act_luck_card_bonus"); }
    }
    public JsonData hero_sp_weapon_type
    {
        get { return getSegment("hero_sp_weapon_type"); }
    }
    public JsonData hero_sp_weapon_level
    {
        get { return getSegment("hero_sp_weapon_level"); }
    }
    public JsonData card_collect_list
    {
        get { return getSegment("card_collect_list"); }
    }

    //wow start===================================
    public JsonData wow_map
    {
        get { return getSegment("wow_map"); }
    }
    public JsonData wow_buy_resource
    {
        get { return getSegment("wow_buy_resource"); }
    }
    public JsonData wow_mine_info
    {
        get { return getSegment("wow_mine_info"); }
    }
    public JsonData wow_rob_multi
    {
        get { return getSegment("wow_rob_multi"); }
    }
    public JsonData wow_rob_rate
    {
        get { return getSegment("wow_rob_rate"); }
    }
    public JsonData wow_troop_info
    {
        get { return getSegment("wow_troop_info"); }
    }
    public JsonData wow_troop_multi
    {
        get { return getSegment("wow_troop_multi"); }
    }
    public JsonData wow_alliance_power
    {
        get { return getSegment("wow_alliance_power"); }
    }
    public JsonData wow_rune_info
    {
        get { return getSegment("wow_rune_info"); }
    }
    public JsonData wow_rune_enchant
    {
        get { return getSegment("wow_rune_enchant"); }
    }
    public JsonData wow_rune_evolution
    {
        get { return getSegment("wow_rune_evolution"); }
    }
    public JsonData wow_rune_suit
    {
        get { return getSegment("wow_rune_suit"); }
    }
    //wow end=====================================


    public JsonData card_collect_channel
    {
        get { return getSegment("card_collect_channel"); }
    }
    public JsonData card_collect_reward
    {
        get { return getSegment("card_collect_reward"); }
    }
    public JsonData kingwar_card
    {
        get { return getSegment("kingwar_card"); }
    }
    public JsonData kingwar_crystal_exchange
    {
        get { return getSegment("kingwar_crystal_exchange"); }
    }
    public JsonData hero_fuse_info
    {
        get { return getSegment("hero_fuse_info"); }
    }
    public JsonData combine_skill_info
    {
        get { return getSegment("combine_skill_info"); }
    }

    public JsonData wow_city_map
    {
        get { return getSegment("wow_city_map"); }
    }
    public JsonData wow_city_area
    {
        get { return getSegment("wow_city_area"); }
    }
    public JsonData wow_city_science
    {
        get { return getSegment("wow_city_science"); }
    }
    public JsonData wow_city_science_level
    {
        get { return getSegment("wow_city_science_level"); }
    }
    public JsonData wow_science_type
    {
        get { return getSegment("wow_science_type"); }
    }
    public JsonData wow_personal_building_info
    {
        get { return getSegment("wow_personal_building_info"); }
    }
    public JsonData wow_alliance_level
    {
        get { return getSegment("wow_alliance_level"); }
    }
    public JsonData wow_alliance_building_info
    {
        get { return getSegment("wow_alliance_building_info"); }
    }
    public JsonData wow_fortress_level
    {
        get { return getSegment("wow_fortress_level"); }
    }
    public JsonData wow_mission_info
    {
        get { return getSegment("wow_mission_info"); }
    }
    public JsonData wow_daily_reward
    {
        get { return getSegment("wow_daily_reward"); }
    }
    public JsonData wow_siege_rank_reward
    {
        get { return getSegment("wow_siege_rank_reward"); }
    }

    public JsonData act_anniversary
    {
        get { return getSegment("act_anniversary"); }
    }
    public JsonData act_anniversary_day
    {
        get { return getSegment("act_anniversary_day"); }
    }
    public JsonData act_anniversary_exchange
    {
        get { return getSegment("act_anniversary_exchange"); }
    }

    /// <summary>
    /// 存粹的存储网络返回的原始数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="text"></param>
    public void setSegment(string key, byte[] text)
    {
        // Stores the bytes unparsed under the table name, so parsing waits until the first
        // getSegment call. Hashtable.Add throws ArgumentException if the name is still present,
        // including a name that was set but not yet read. A name already consumed by getSegment
        // can be set again, though a typed property that has cached its table will not read it a
        // second time.
        _cacheRawData.Add(key, text);
    }

    /// <summary>
    /// 取出并解析网络原始数据，解析后移除原始数据
    /// </summary>
    /// <param name="key"></param>
    private JsonData getSegment(string key)
    {
        // Stays null when the name was never set or was already consumed, and that null is what
        // the caller gets back.
        JsonData json = null;
        // Indexing a Hashtable with an absent key yields null instead of throwing, and casting
        // null to byte[] succeeds, so a missing name needs no special handling here.
        byte[] value = (byte[])_cacheRawData[key];
        if (value != null)
        {
            // Decodes the bytes as UTF-8 and parses them with LitJson. Malformed text throws here,
            // before the removal below, so the bytes stay stored and a later call will try to
            // parse them again.
            json = JsonMapper.ToObject(Encoding.UTF8.GetString(value));

            // Dropping the bytes only after a successful parse frees them and makes this a
            // read-once accessor. The parsed JsonData is not kept here either, so the caller must
            // hold on to it.
            _cacheRawData.Remove(key);
        }
        return json;
    }

    private CacheWrap<setting_info> _settingInfo;
    /// <summary>
    /// Setting rows keyed by their name column as strings (isInt false), so lookups pass the
    /// setting's name text. Built on the first read and reused afterwards.
    /// </summary>
    public CacheWrap<setting_info> SettingInfo
    {
        get
        {
            if (_settingInfo == null)
                _settingInfo = this.getJsonData<setting_info>("setting", "name", false);
            return _settingInfo;
        }
    }

    private CacheWrap<Skill_info> _skillInfo;
    /// <summary>
    /// On the first access a new Formula is assigned to the static Skill_info.fm before the skill
    /// rows are wrapped, so that field is set by the time the table exists. Later reads return the
    /// cached wrapper and do not replace the Formula.
    /// </summary>
    public CacheWrap<Skill_info> SkillInfo
    {
        get
        {
            if (_skillInfo == null)
            {
                Skill_info.fm = new Formula();
                _skillInfo = this.getJsonData<Skill_info>("skill_info", "id");
            }
            return _skillInfo;
        }
    }

    private CacheWrap<buff_info> _buffInfo;
    /// <summary>
    /// Buff rows keyed by the integer id column, loaded through InitBuffInfo the first time the
    /// field is found null.
    /// </summary>
    public CacheWrap<buff_info> BuffInfo
    {
        get
        {
            if (_buffInfo == null)
                InitBuffInfo();
            return _buffInfo;

        }
    }

    /// <summary>
    /// Reads the buff_info segment each time it is called. Called again after the first load, it
    /// would find the segment already removed and fail inside getJsonData.
    /// </summary>
    private void InitBuffInfo()
    {
        _buffInfo = this.getJsonData<buff_info>("buff_info", "id");
    }

    private CacheWrap<buff_type> _buffTypeList;
    /// <summary>
    /// Buff types keyed by id as strings (isInt false): an id of 7 is stored under "7", and lookups
    /// must use that text form.
    /// </summary>
    public CacheWrap<buff_type> BuffTypeList
    {
        get
        {

            if (_buffTypeList == null)
                _buffTypeList = this.getJsonData<buff_type>("buff_type", "id", false);
            return _buffTypeList;

        }
    }

    private CacheWrap<scout_buy_place> _scoutBuyPlace = null;
    /// <summary>
    /// Purchase-place rows keyed by the integer num column. InitScoutBuyPlace does the one-time
    /// load; the explicit null initializer is the same as the default.
    /// </summary>
    public CacheWrap<scout_buy_place> ScoutBuyPlace
    {
        get
        {
            if (_scoutBuyPlace == null)
                InitScoutBuyPlace();
            return _scoutBuyPlace;
        }
    }

    private void InitScoutBuyPlace()
    {
        _scoutBuyPlace = this.getJsonData<scout_buy_place>("scout_buy_place", "num");
    }



    private Hashtable _payInfo;
    /// <summary>
    /// Maps each pay_info row to a pay_info object with json2info and indexes it by id. A repeated
    /// id makes Hashtable.Add throw ArgumentException partway through the loop.
    /// </summary>
    public Hashtable PayInfo
    {
        get
        {

            if (_payInfo == null)
            {
                // The empty table is stored before the segment is read, so if getSegment throws on
                // bad JSON, the next read returns this empty table instead of retrying.
                _payInfo = new Hashtable();
                JsonData json = this.getSegment("pay_info");

                // Count is read once before the loop. A missing or already consumed segment leaves
                // json null, and json.Count then throws NullReferenceException.
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    pay_info info = json2info<pay_info>(json[i]);
                    _payInfo.Add(info.id, info);
                }
            }
            return _payInfo;
        }

    }


    private Hashtable _scoutInfo;
    /// <summary>
    /// Scout rows keyed by scout_level rather than by id, so each level may appear only once; a
    /// second row with the same level makes Add throw.
    /// </summary>
    public Hashtable ScoutInfo
    {
        get
        {
            if (_scoutInfo == null)
                InitScoutInfo();
            return _scoutInfo;
        }
    }
    /// <summary>
    /// Fills the table from the scout_info segment and skips any row that json2info maps to null.
    /// </summary>
    private void InitScoutInfo()
    {
        _scoutInfo = new Hashtable();
        JsonData json = this.getSegment("scout_info");

        for (int i = 0, length = json.Count; i < length; i++)
        {
            scout_info info = json2info<scout_info>(json[i]);
            if (info != null)
            {
                _scoutInfo.Add(info.scout_level, info);
            }
        }
    }

    private Hashtable _heroList;
    /// <summary>
    /// Hero definitions keyed by uid. initHeroNew later writes the is_new and can_exchange flags
    /// onto these same objects, so the flags seen through this table depend on when that method
    /// last ran.
    /// </summary>
    public Hashtable HeroList
    {
        get
        {

            if (_heroList == null)
            {
                _heroList = new Hashtable();

                JsonData json = this.getSegment("hero_info");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_info info = json2info<hero_info>(json[i]);

                    if (info != null)
                    {
                        _heroList.Add(info.uid, info);
                    }
                }
            }
            return _heroList;
        }
    }

    /// <summary>
    /// Only forwards to initHeroNew; flashHeroList comes through here as well, so all three names
    /// perform the same refresh.
    /// </summary>
    public void InitHeroInfo()
    {
        initHeroNew();
    }



    /// <summary>
    /// Walks the private _heroList field, not the HeroList property, so HeroList must have been
    /// read at least once beforehand; otherwise the field is null and GetEnumerator throws
    /// NullReferenceException.
    /// </summary>
    public void initHeroNew()
    {
        var etorHERO = _heroList.GetEnumerator();
        while (etorHERO.MoveNext())
        {
            var hero = (hero_info)etorHERO.Value;
            // Stores 1 or 0 from the role's checkNewHero and checkExchangeHero results. The role
            // comes from the DataManager singleton, not from this class's Data property.
            hero.is_new = UnitySingleton<DataManager>.Instance.role.checkNewHero(hero) ? 1 : 0;
            hero.can_exchange = UnitySingleton<DataManager>.Instance.role.checkExchangeHero(hero) ? 1 : 0;
        }
    }

    /// <summary>
    /// Same refresh under another name. It reruns both role checks for every hero, so its cost
    /// grows with the size of the hero table.
    /// </summary>
    public void flashHeroList()
    {
        InitHeroInfo();
    }



    private CacheWrap<item_info> _itemList;
    /// <summary>
    /// Item rows keyed by id as strings (isInt false), so an item lookup passes the id as text, for
    /// example "1001".
    /// </summary>
    public CacheWrap<item_info> ItemList
    {
        get
        {
            if (_itemList == null)
                _itemList = this.getJsonData<item_info>("item_info", "id", false);
            return _itemList;
        }
    }



    private Hashtable _upgradeList;
    /// <summary>
    /// Upgrade rows keyed by id. getUpgradeByQuality searches these values by appraise and level
    /// and does not use the key.
    /// </summary>
    public Hashtable UpgradeList
    {
        get
        {

            if (_upgradeList == null)
            {
                _upgradeList = new Hashtable();

                JsonData json = this.getSegment("hero_upgrade");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_upgrade info = json2info<hero_upgrade>(json[i]);

                    if (info != null)
                    {
                        _upgradeList.Add(info.id, info);
                    }
                }
            }
            return _upgradeList;
        }
    }




    /// <summary>
    /// Refresh-cost rows keyed by the integer num column. The explicit true is the same as the
    /// getJsonData default.
    /// </summary>
    private CacheWrap<scout_refresh_pay> _scoutRefreshPayList;
    public CacheWrap<scout_refresh_pay> ScoutRefreshPayList
    {
        get
        {
            if (_scoutRefreshPayList == null)
                _scoutRefreshPayList = this.getJsonData<scout_refresh_pay>("scout_refresh_pay", "num", true);
            return _scoutRefreshPayList;
        }
    }
    private CacheWrap<equip_exchange_refresh> _equipRefreshPayList;
    /// <summary>
    /// Equip-exchange refresh costs keyed by num. EquipExchangeRefreshList hands out this same
    /// wrapper, because the segment can be read only once.
    /// </summary>
    public CacheWrap<equip_exchange_refresh> EquipRefreshPayList
    {
        get
        {
            if (_equipRefreshPayList == null)
                _equipRefreshPayList = this.getJsonData<equip_exchange_refresh>("equip_exchange_refresh", "num");
            return _equipRefreshPayList;
        }
    }
    /// <summary>
    /// Scans every upgrade row and returns the first one whose hero_appraise equals quality and
    /// whose level equals level, or null if none matches. Hashtable enumeration order is not
    /// defined, so when two rows match, either may be returned. Each call costs one pass over the
    /// whole table.
    /// </summary>
    public hero_upgrade getUpgradeByQuality(int quality, int level)
    {
        Hashtable upgradeList = UpgradeList;
        foreach (DictionaryEntry item in upgradeList)
        {
            hero_upgrade h_upgrade = (hero_upgrade)item.Value;
            if (h_upgrade.hero_appraise == quality && h_upgrade.level == level)
            {
                return h_upgrade;
            }
        }
        return null;

    }

    private CacheWrap<merge_gem> _mergeGemList;
    /// <summary>
    /// Gem-merge rows keyed by the source column as strings (isInt false), so a lookup passes the
    /// source value as text.
    /// </summary>
    public CacheWrap<merge_gem> MergeGemList
    {
        get
        {
            if (_mergeGemList == null)
                _mergeGemList = this.getJsonData<merge_gem>("merge_gem", "source", false);
            return _mergeGemList;
        }
    }




    private Hashtable _equipIndexList;
    /// <summary>
    /// Equip index rows keyed by id. getEquipIndexList groups these by weapon_type and memoizes
    /// each group.
    /// </summary>
    public Hashtable EquipIndexList
    {
        get
        {

            if (_equipIndexList == null)
            {
                _equipIndexList = new Hashtable();

                JsonData json = this.getSegment("equip_index");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    equip_index info = json2info<equip_index>(json[i]);

                    if (info != null)
                    {
                        _equipIndexList.Add(info.id, info);
                    }
                }
            }
            return _equipIndexList;
        }

    }

    private CacheWrap<equip_exchange_refresh> _equipExchangeRefresh;
    /// <summary>
    /// Returns the same CacheWrap as EquipRefreshPayList. Loading it again with getJsonData would
    /// find the equip_exchange_refresh segment already removed, so this getter reuses that wrapper,
    /// and either property can be read first.
    /// </summary>
    public CacheWrap<equip_exchange_refresh> EquipExchangeRefreshList
    {
        get
        {
            if (_equipExchangeRefresh == null)
                _equipExchangeRefresh = EquipRefreshPayList;
            return _equipExchangeRefresh;
        }
    }
    /// <summary>
    /// Per-weapon-type cache filled by getEquipIndexList: the key is the type and the value is the
    /// ArrayList of matching equip_index rows. Because it is public, setting it to null makes the
    /// next call rebuild the groups from EquipIndexList.
    /// </summary>
    public Hashtable indexList;

    /// <summary>
    /// Returns the equip_index rows whose weapon_type equals type. The list is built on the first
    /// request for that type, and the cached ArrayList is returned afterwards. Callers receive the
    /// cached instance itself, so adding to it or removing from it changes what later calls return.
    /// </summary>
    public ArrayList getEquipIndexList(int type)
    {
        if (indexList == null)
            indexList = new Hashtable();
        ArrayList indexs = (ArrayList)indexList[type];
        if (indexs != null)
            return indexs;
        indexs = new ArrayList();
        // The new list is registered before it is filled, so a type with no matching rows is
        // cached as an empty list and is not searched again.
        indexList.Add(type, indexs);
        Hashtable equipIndexList = EquipIndexList;
        foreach (DictionaryEntry item in equipIndexList)
        {
            equip_index equip_index = (equip_index)item.Value;
            if (equip_index.weapon_type == type)
                indexs.Add(equip_index);
        }
        return indexs;
    }



    private CacheWrap<main> _mainList;
    /// <summary>
    /// The main, main_event and main_area wrappers are all int-keyed by id and hold the raw
    /// JsonData rows that getJsonData stores.
    /// </summary>
    public CacheWrap<main> mainList
    {
        get
        {
            if (_mainList == null)
                _mainList = this.getJsonData<main>("main", "id");
            return _mainList;
        }
    }

    private CacheWrap<main_event> _mainEventList;
    public CacheWrap<main_event> MainEventList
    {
        get
        {
            if (_mainEventList == null)
                _mainEventList = this.getJsonData<main_event>("main_event", "id");
            return _mainEventList;
        }
    }

    private CacheWrap<main_area> _mainAreaList;
    public CacheWrap<main_area> MainAreaList
    {
        get
        {
            if (_mainAreaList == null)
                _mainAreaList = this.getJsonData<main_area>("main_area", "id");
            return _mainAreaList;
        }
    }





    private Hashtable _friendshipExchange;
    /// <summary>
    /// Maps friendship_exchange rows by id and skips null results. The loop rereads json.Count on
    /// each pass, which gives the same bound, since nothing here changes the segment.
    /// </summary>
    public Hashtable FriendshipExchangeList
    {
        get
        {
            if (_friendshipExchange == null)
            {
                _friendshipExchange = new Hashtable();
                JsonData json = this.getSegment("friendship_exchange");
                for (int i = 0; i < json.Count; i++)
                {
                    friendship_exchange v = json2info<friendship_exchange>(json[i]);
                    if (v != null)
                    {
                        _friendshipExchange.Add(v.id, v);
                    }
                }
            }
            return _friendshipExchange;
        }
    }


    private CacheWrap<friendship_award> _friendshipAward;
    public CacheWrap<friendship_award> FriendshipAwardList
    {
        get
        {
            if (_friendshipAward == null)
                _friendshipAward = this.getJsonData<friendship_award>("friendship_award", "id");
            return _friendshipAward;
        }
    }




    private Hashtable _friendshipRefresh;
    /// <summary>
    /// Built the same way as FriendshipExchangeList: one mapped object per row, keyed by id, with
    /// null results skipped and a repeated id throwing from Add.
    /// </summary>
    public Hashtable FriendshipRefreshList
    {
        get
        {
            if (_friendshipRefresh == null)
            {
                _friendshipRefresh = new Hashtable();
                JsonData json = this.getSegment("friendship_refresh");
                for (int i = 0; i < json.Count; i++)
                {
                    friendship_refresh v = json2info<friendship_refresh>(json[i]);
                    if (v != null)
                    {
                        _friendshipRefresh.Add(v.id, v);
                    }
                }
            }
            return _friendshipRefresh;
        }
    }



    private Hashtable _dungeonList;
    /// <summary>
    /// Dungeon definitions mapped with json2info and keyed by id. The related dungeon_event and
    /// dungeon_play tables below stay as int-keyed raw rows.
    /// </summary>
    public Hashtable DungeonList
    {
        get
        {

            if (_dungeonList == null)
            {
                _dungeonList = new Hashtable();

                JsonData json = this.getSegment("dungeon");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    dungeon info = json2info<dungeon>(json[i]);

                    if (info != null)
                    {
                        _dungeonList.Add(info.id, info);
                    }
                }
            }
            return _dungeonList;
        }
    }

    private CacheWrap<dungeon_event> _dungeonEventList;
    public CacheWrap<dungeon_event> DungeonEventList
    {
        get
        {
            if (_dungeonEventList == null)
                _dungeonEventList = this.getJsonData<dungeon_event>("dungeon_event", "id");
            return _dungeonEventList;
        }
    }

    private CacheWrap<dungeon_play> _dungeonPlayList;
    public CacheWrap<dungeon_play> DungeonPlayList
    {
        get
        {
            if (_dungeonPlayList == null)
                _dungeonPlayList = this.getJsonData<dungeon_play>("dungeon_play", "id");
            return _dungeonPlayList;
        }
    }

    private CacheWrap<hero_exp> _heroExpList;
    /// <summary>
    /// Experience rows keyed by the integer level column, so a lookup passes the level itself, for
    /// example 30 for level 30, rather than a row id.
    /// </summary>
    public CacheWrap<hero_exp> HeroExpList
    {
        get
        {
            if (_heroExpList == null)
                _heroExpList = this.getJsonData<hero_exp>("hero_exp", "level");
            return _heroExpList;
        }
    }

    private CacheWrap<role_levelup_exp> _roleLevelupExpList;
    /// <summary>
    /// Role level-up rows, also keyed by the integer level column.
    /// </summary>
    public CacheWrap<role_levelup_exp> RoleLevelupExpList
    {
        get
        {
            if (_roleLevelupExpList == null)
                _roleLevelupExpList = this.getJsonData<role_levelup_exp>("role_levelup_exp", "level");
            return _roleLevelupExpList;
        }
    }


    /// <summary>
    /// Holds every hero_awake row twice: once under an "appraise-star_level-weapon_type" string and
    /// once under its integer id.
    /// </summary>
    private CacheWrap<hero_awake> _heroAwakeList;
    /// <summary>
    /// Holds only the rows flagged is_level_up, keyed by "appraise-weapon_type". It is created
    /// together with _heroAwakeList inside HeroAwakeList and stays null until that getter runs.
    /// </summary>
    private CacheWrap<hero_awake> _heroAwakeList2;
    /// <summary>
    /// Builds both awake collections in one pass over the segment; they can only be filled here,
    /// since the segment is consumed by this read.
    /// </summary>
    public CacheWrap<hero_awake> HeroAwakeList
    {
        get
        {
            if (_heroAwakeList == null)
            {
                _heroAwakeList = new CacheWrap<hero_awake>();
                _heroAwakeList2 = new CacheWrap<hero_awake>();
                JsonData json = this.getSegment("hero_awake");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    // Joins three columns with hyphens: a row with appraise 3, star_level 2 and
                    // weapon_type 5 is stored under "3-2-5", which is exactly the key that
                    // getWakeInfo(3, 2, 5) builds.
                    _heroAwakeList.Add(
                        json[i]["appraise"] + "-" +
                        json[i]["star_level"] + "-" +
                        json[i]["weapon_type"]
                        , json[i]);
                    // The same row is added again under its numeric id, so one collection serves
                    // both kinds of lookup. The explicit (int) conversion of JsonData requires id
                    // to hold a JSON integer.
                    _heroAwakeList.Add((int)json[i]["id"], json[i]);
                    // Comparing the printed value with "1" accepts the flag whether it arrives as
                    // the number 1 or the string "1". Any other value, such as 0, keeps the row
                    // out of the second collection.
                    if (json[i]["is_level_up"].ToString() == "1")
                    {
                        // The key leaves out the star level: appraise 3 and weapon_type 5 give
                        // "3-5".
                        _heroAwakeList2.Add(
                       json[i]["appraise"] + "-" +
                json[i]["weapon_type"]
                        , json[i]);
                    }
                }
            }
            return _heroAwakeList;
        }
    }

    /// <summary>
    /// Rebuilds the hyphenated key from an appraise, an awake level and a weapon type. Going
    /// through HeroAwakeList makes sure both collections are loaded before the lookup.
    /// </summary>
    public hero_awake getWakeInfo(int quality, int wakeLevel, int weaponType)
    {
        var list = HeroAwakeList;
        return (hero_awake)list[quality + "-" + wakeLevel + "-" + weaponType];
    }
    /// <summary>
    /// Reads _heroAwakeList2 directly without touching HeroAwakeList, so HeroAwakeList or the
    /// three-argument overload must have run first; otherwise the field is null and indexing it
    /// throws NullReferenceException.
    /// </summary>
    public hero_awake getWakeInfo(int quality, int weaponType)
    {
        var list = _heroAwakeList2;
        return (hero_awake)list[quality + "-" + weaponType];
    }


    private CacheWrap<hero_awake_merge> _heroAwakeMergeList;
    /// <summary>
    /// Awake-merge rows keyed by id as strings (isInt false).
    /// </summary>
    public CacheWrap<hero_awake_merge> HeroAwakeMergeList
    {
        get
        {
            if (_heroAwakeMergeList == null)
                _heroAwakeMergeList = this.getJsonData<hero_awake_merge>("hero_awake_merge", "id", false);
            return _heroAwakeMergeList;
        }
    }


    private CacheWrap<hero_awake_appraise> _heroAwakeAppraiseList;
    /// <summary>
    /// Keyed by the integer appraise column, so there is one row per appraise value.
    /// </summary>
    public CacheWrap<hero_awake_appraise> HeroAwakeAppraiseList
    {
        get
        {
            if (_heroAwakeAppraiseList == null)
                _heroAwakeAppraiseList = this.getJsonData<hero_awake_appraise>("hero_awake_appraise", "appraise");
            return _heroAwakeAppraiseList;
        }
    }





    private Hashtable _heroAwakeLevelList;
    /// <summary>
    /// Awake-level rows keyed by id. getWakeLevelInfo searches them by appraise and weapon_type
    /// instead.
    /// </summary>
    public Hashtable HeroAwakeLevelList
    {
        get
        {

            if (_heroAwakeLevelList == null)
            {
                _heroAwakeLevelList = new Hashtable();

                JsonData json = this.getSegment("hero_awake_level");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_awake_level info = json2info<hero_awake_level>(json[i]);

                    if (info != null)
                    {
                        _heroAwakeLevelList.Add(info.id, info);
                    }
                }
            }
            return _heroAwakeLevelList;
        }
    }


    private CacheWrap<hero_awake_skill_level> _heroAwakeSkillLevelList;
    public CacheWrap<hero_awake_skill_level> HeroAwakeSkillLevelList
    {
        get
        {
            if (_heroAwakeSkillLevelList == null)
                _heroAwakeSkillLevelList = this.getJsonData<hero_awake_skill_level>("hero_awake_skill_level", "id");
            return _heroAwakeSkillLevelList;
        }
    }
    /// <summary>
    /// Linear search that returns the first awake-level row whose appraise equals quality and whose
    /// weapon_type equals weaponType, or null when none does. Like getUpgradeByQuality, it ignores
    /// the id keys and relies on no particular enumeration order.
    /// </summary>
    public hero_awake_level getWakeLevelInfo(int quality, int weaponType)
    {
        Hashtable awakeLevelList = HeroAwakeLevelList;
        foreach (DictionaryEntry item in awakeLevelList)
        {
            hero_awake_level heroawake = (hero_awake_level)item.Value;
            if (heroawake.appraise == quality && weaponType == heroawake.weapon_type)
            {
                return heroawake;
            }
        }
        return null;
    }



    private CacheWrap<hero_cap_level> _heroCapLevelList;
    /// <summary>
    /// Cap rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<hero_cap_level> HeroCapLevelList
    {
        get
        {
            if (_heroCapLevelList == null)
                _heroCapLevelList = this.getJsonData<hero_cap_level>("hero_cap_level", "level");
            return _heroCapLevelList;
        }
    }

    private CacheWrap<monster_info> _monsterInfoList;
    public CacheWrap<monster_info> MonsterInfoList
    {
        get
        {
            if (_monsterInfoList == null)
                _monsterInfoList = this.getJsonData<monster_info>("monster_info", "id");
            return _monsterInfoList;
        }
    }


    private Hashtable _depositList;
    /// <summary>
    /// Deposit rows mapped with json2info and keyed by id; a repeated id throws ArgumentException
    /// from Add.
    /// </summary>
    public Hashtable DepositList
    {
        get
        {
            if (_depositList == null)
            {
                _depositList = new Hashtable();

                JsonData json = this.getSegment("deposit");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    deposit info = json2info<deposit>(json[i]);

                    if (info != null)
                    {
                        _depositList.Add(info.id, info);
                    }
                }
            }
            return _depositList;
        }
    }

    private Hashtable _mallList;
    /// <summary>
    /// Mall rows keyed by rank rather than id, so two rows with the same rank make Add throw.
    /// </summary>
    public Hashtable MallList
    {
        get
        {

            if (_mallList == null)
            {
                _mallList = new Hashtable();
                JsonData json = this.getSegment("mall");
                // Returns early, leaving the table empty, when the parsed segment serializes to an
                // empty string. The table is already stored in the field, so later reads also get
                // it empty.
                if (json.ToJson() == string.Empty) return _mallList;
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    mall info = json2info<mall>(json[i]);

                    if (info != null)
                    {
                        _mallList.Add(info.rank, info);
                    }
                }
            }
            return _mallList;
        }
    }

    private Hashtable _signInList;
    /// <summary>
    /// Sign-in rows keyed by id.
    /// </summary>
    public Hashtable SignInList
    {
        get
        {

            if (_signInList == null)
            {
                // Here the segment is fetched before the field is assigned, so if parsing throws,
                // the field stays null and the next read retries while the bytes are still stored.
                JsonData json = this.getSegment("gift_sign_in");
                _signInList = new Hashtable();

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    gift_sign_in info = json2info<gift_sign_in>(json[i]);

                    if (info != null)
                    {
                        _signInList.Add(info.id, info);
                    }
                }
            }
            return _signInList;
        }
    }




    private CacheWrap<gift_sign_add> _signAddList;
    /// <summary>
    /// Cumulative sign-in rows keyed by the integer num column.
    /// </summary>
    public CacheWrap<gift_sign_add> SignAddList
    {
        get
        {
            if (_signAddList == null)
                _signAddList = this.getJsonData<gift_sign_add>("gift_sign_add", "num", true);
            return _signAddList;
        }
    }


    private CacheWrap<ladder> _ladderList;
    /// <summary>
    /// Ladder rows keyed by the integer ladder_rank column, so a lookup passes the rank number.
    /// </summary>
    public CacheWrap<ladder> LadderList
    {
        get
        {
            if (_ladderList == null)
                _ladderList = this.getJsonData<ladder>("ladder", "ladder_rank", true);
            return _ladderList;
        }
    }



    private CacheWrap<arena_info> _arenaInfoList;
    public CacheWrap<arena_info> ArenaInfoList
    {
        get
        {
            if (_arenaInfoList == null)
                _arenaInfoList = this.getJsonData<arena_info>("arena_info", "id");
            return _arenaInfoList;
        }
    }

    private CacheWrap<arena_num_pay> _arenaNumPayList;
    /// <summary>
    /// Arena number-pay and box-pay wrappers are both keyed by the integer num column.
    /// </summary>
    public CacheWrap<arena_num_pay> ArenaNumPayList
    {
        get
        {
            if (_arenaNumPayList == null)
                _arenaNumPayList = this.getJsonData<arena_num_pay>("arena_num_pay", "num");
            return _arenaNumPayList;
        }
    }

    private CacheWrap<arena_box_pay> _arenaBoxPayList;
    public CacheWrap<arena_box_pay> ArenaBoxPayList
    {
        get
        {
            if (_arenaBoxPayList == null)
                _arenaBoxPayList = this.getJsonData<arena_box_pay>("arena_box_pay", "num");
            return _arenaBoxPayList;
        }
    }


    private Hashtable _arenaRankRewardList;
    /// <summary>
    /// Arena rank rewards mapped with json2info and keyed by id.
    /// </summary>
    public Hashtable ArenaRankRewardList
    {
        get
        {

            if (_arenaRankRewardList == null)
            {
                _arenaRankRewardList = new Hashtable();

                JsonData json = this.getSegment("arena_rank_reward");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    arena_rank_reward info = json2info<arena_rank_reward>(json[i]);

                    if (info != null)
                    {
                        _arenaRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _arenaRankRewardList;
        }
    }


    private Hashtable _ladderRankRewardList;
    /// <summary>
    /// Ladder rank rewards mapped with json2info and keyed by id, with null results skipped.
    /// </summary>
    public Hashtable LadderRankRewardList
    {
        get
        {

            if (_ladderRankRewardList == null)
            {
                _ladderRankRewardList = new Hashtable();

                JsonData json = this.getSegment("ladder_rank_reward");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    ladder_rank_reward info = json2info<ladder_rank_reward>(json[i]);

                    if (info != null)
                    {
                        _ladderRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _ladderRankRewardList;
        }
    }


    private CacheWrap<ladder_card> _ladderCardList;
    public CacheWrap<ladder_card> ladderCardList
    {
        get
        {
            if (_ladderCardList == null)
                _ladderCardList = this.getJsonData<ladder_card>("ladder_card", "id");
            return _ladderCardList;
        }
    }



    private CacheWrap<quest_info> _questInfoList;
    public CacheWrap<quest_info> QuestInfoList
    {
        get
        {
            if (_questInfoList == null)
                _questInfoList = this.getJsonData<quest_info>("quest_info", "id");
            return _questInfoList;
        }
    }

    private CacheWrap<treasure_info> _treasureInfoList;
    public CacheWrap<treasure_info> TreasureInfoList
    {
        get
        {
            if (_treasureInfoList == null)
                _treasureInfoList = this.getJsonData<treasure_info>("treasure_info", "id", false);
            return _treasureInfoList;
        }
    }

    private CacheWrap<treasure_formation> _treasureFormationList;
    public CacheWrap<treasure_formation> TreasureFormationList
    {
        get
        {
            if (_treasureFormationList == null)
                _treasureFormationList = this.getJsonData<treasure_formation>("treasure_formation", "id");
            return _treasureFormationList;
        }
    }






    private CacheWrap<league_info> _leagueInfoList;
    /// <summary>
    /// League info rows keyed by id.
    /// </summary>
    public CacheWrap<league_info> LeagueInfoList
    {
        get
        {
            if (_leagueInfoList == null)
                _leagueInfoList = this.getJsonData<league_info>("league_info", "id");
            return _leagueInfoList;
        }
    }


    private CacheWrap<league_boss> _leagueBossList;
    public CacheWrap<league_boss> LeagueBossList
    {
        get
        {
            if (_leagueBossList == null)
                _leagueBossList = this.getJsonData<league_boss>("league_boss", "id");
            return _leagueBossList;
        }
    }

    private CacheWrap<league_gift> _leagueGiftList;
    /// <summary>
    /// League gifts keyed by the integer level column.
    /// </summary>
    public CacheWrap<league_gift> LeagueGiftList
    {
        get
        {
            if (_leagueGiftList == null)
                _leagueGiftList = this.getJsonData<league_gift>("league_gift", "level");
            return _leagueGiftList;
        }
    }


    private CacheWrap<league_gift_pay> _leagueGiftPayList;
    /// <summary>
    /// Gift-pay rows keyed by num.
    /// </summary>
    public CacheWrap<league_gift_pay> LeagueGiftPayList
    {
        get
        {
            if (_leagueGiftPayList == null)
                _leagueGiftPayList = this.getJsonData<league_gift_pay>("league_gift_pay", "num");
            return _leagueGiftPayList;
        }
    }


    private CacheWrap<league_donate> _leagueDonateList = null;
    /// <summary>
    /// Donation rows keyed by id; the explicit true matches the default.
    /// </summary>
    public CacheWrap<league_donate> LeagueDonateList
    {
        get
        {
            if (_leagueDonateList == null)
                _leagueDonateList = this.getJsonData<league_donate>("league_donate", "id", true);
            return _leagueDonateList;
        }
    }

    private CacheWrap<league_godness_info> _leagueGodnessInfoList;
    public CacheWrap<league_godness_info> LeagueGodnessInfoList
    {
        get
        {
            if (_leagueGodnessInfoList == null)
                _leagueGodnessInfoList = this.getJsonData<league_godness_info>("league_godness_info", "id");
            return _leagueGodnessInfoList;
        }
    }





    private CacheWrap<league_godness_level> _leagueGodnessLevelList;
    /// <summary>
    /// Goddess-level rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<league_godness_level> LeagueGodnessLevelList
    {
        get
        {
            if (_leagueGodnessLevelList == null)
                _leagueGodnessLevelList = this.getJsonData<league_godness_level>("league_godness_level", "level");
            return _leagueGodnessLevelList;
        }
    }


    private CacheWrap<league_level> _leagueLevelList;
    public CacheWrap<league_level> LeagueLevelList
    {
        get
        {
            if (_leagueLevelList == null)
                _leagueLevelList = this.getJsonData<league_level>("league_level", "level");
            return _leagueLevelList;
        }
    }




    private CacheWrap<league_position> _leaguePositionList;
    /// <summary>
    /// Position rows keyed by the position column as strings (isInt false), so a lookup passes the
    /// position as text.
    /// </summary>
    public CacheWrap<league_position> LeaguePositionList
    {
        get
        {
            if (_leaguePositionList == null)
                _leaguePositionList = this.getJsonData<league_position>("league_position", "position", false);
            return _leaguePositionList;
        }
    }


    private Hashtable _leagueWarCityList;
    /// <summary>
    /// City rows mapped with json2info and keyed by id; a repeated id throws ArgumentException from
    /// Add.
    /// </summary>
    public Hashtable LeagueWarCityList
    {
        get
        {
            if (_leagueWarCityList == null)
            {
                _leagueWarCityList = new Hashtable();
                JsonData json = this.getSegment("league_war_city");
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    league_war_city info = json2info<league_war_city>(json[i]);
                    _leagueWarCityList.Add(info.id, info);
                }
            }

            return _leagueWarCityList;
        }
    }



    private CacheWrap<league_war_glory> _leagueWarGloryList;
    public CacheWrap<league_war_glory> LeagueWarGloryList
    {
        get
        {
            if (_leagueWarGloryList == null)
                _leagueWarGloryList = this.getJsonData<league_war_glory>("league_war_glory", "id");
            return _leagueWarGloryList;
        }
    }

    private Hashtable _leagueWarRankRewardList;
    /// <summary>
    /// Rank-reward rows are not keyed by any column from the segment; each gets its position in the
    /// segment as its id.
    /// </summary>
    public Hashtable LeagueWarRankRewardList
    {
        get
        {

            if (_leagueWarRankRewardList == null)
            {
                _leagueWarRankRewardList = new Hashtable();

                JsonData json = this.getSegment("league_war_rank_reward");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    league_war_rank_reward info = json2info<league_war_rank_reward>(json[i]);

                    if (info != null)
                    {
                        // Overwrites whatever id the row carried with its index, so keys run 0, 1,
                        // 2... in segment order, and the third row is stored under 2. Rows mapped
                        // to null are skipped but still use up their index, leaving a gap in the
                        // keys.
                        info.id = i;
                        _leagueWarRankRewardList.Add(info.id, info);
                    }
                }
            }
            return _leagueWarRankRewardList;
        }
    }






    private CacheWrap<league_war_list> _leagueWarListList;
    /// <summary>
    /// League war list rows keyed by id.
    /// </summary>
    public CacheWrap<league_war_list> LeagueWarListList
    {
        get
        {
            if (_leagueWarListList == null)
                _leagueWarListList = this.getJsonData<league_war_list>("league_war_list", "id");
            return _leagueWarListList;
        }
    }

    private CacheWrap<league_war_bonus_pay> _leagueWarBonusPayList;
    /// <summary>
    /// War bonus-pay and war-life rows below are both keyed by the integer num column.
    /// </summary>
    public CacheWrap<league_war_bonus_pay> LeagueWarBonusPayList
    {
        get
        {
            if (_leagueWarBonusPayList == null)
                _leagueWarBonusPayList = this.getJsonData<league_war_bonus_pay>("league_war_bonus_pay", "num");
            return _leagueWarBonusPayList;
        }
    }


    private CacheWrap<league_war_life> _leagueWarLifeList;
    public CacheWrap<league_war_life> LeagueWarLifeList
    {
        get
        {
            if (_leagueWarLifeList == null)
                _leagueWarLifeList = this.getJsonData<league_war_life>("league_war_life", "num");
            return _leagueWarLifeList;
        }
    }





    private CacheWrap<summon_info> _summonInfoList;
    public CacheWrap<summon_info> SummonInfoList
    {
        get
        {
            if (_summonInfoList == null)
                _summonInfoList = this.getJsonData<summon_info>("summon_info", "id");
            return _summonInfoList;
        }
    }

    private CacheWrap<act_goblin_shop> _actGoblinShopList;
    public CacheWrap<act_goblin_shop> ActGoblinShopList
    {
        get
        {
            if (_actGoblinShopList == null)
                _actGoblinShopList = this.getJsonData<act_goblin_shop>("act_goblin_shop", "id");
            return _actGoblinShopList;
        }
    }

    private CacheWrap<act_goblin_shop_refresh> _actGoblinShopRefreshList;
    public CacheWrap<act_goblin_shop_refresh> ActGoblinShopRefreshList
    {
        get
        {
            if (_actGoblinShopRefreshList == null)
                _actGoblinShopRefreshList = this.getJsonData<act_goblin_shop_refresh>("act_goblin_shop_refresh", "num");
            return _actGoblinShopRefreshList;
        }
    }







    private Hashtable _menusList;
    /// <summary>
    /// Menu rows keyed by id.
    /// </summary>
    public Hashtable MenusList
    {
        get
        {

            if (_menusList == null)
            {
                _menusList = new Hashtable();

                JsonData json = this.getSegment("menus");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    menus info = json2info<menus>(json[i]);
                    // Uses the indexer instead of Add, so a repeated id does not throw: the later
                    // row replaces the earlier one.
                    _menusList[info.id] = info;
                }
            }
            return _menusList;
        }
    }


    private Hashtable _actSevenDayList;
    /// <summary>
    /// Seven-day rows keyed by the day column, so a lookup passes the day number.
    /// </summary>
    public Hashtable ActSevenDayList
    {
        get
        {

            if (_actSevenDayList == null)
            {
                _actSevenDayList = new Hashtable();

                JsonData json = this.getSegment("act_seven_day");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    act_seven_day info = json2info<act_seven_day>(json[i]);

                    if (info != null)
                    {
                        _actSevenDayList.Add(info.day, info);
                    }
                }
            }
            return _actSevenDayList;
        }
    }

    private CacheWrap<act_active> _actActiveList;
    public CacheWrap<act_active> ActActiveList
    {
        get
        {
            if (_actActiveList == null)
                _actActiveList = this.getJsonData<act_active>("act_active", "id");
            return _actActiveList;
        }
    }

    private CacheWrap<act_active_box> _actActiveBoxList;
    public CacheWrap<act_active_box> ActActiveBoxList
    {
        get
        {
            if (_actActiveBoxList == null)
                _actActiveBoxList = this.getJsonData<act_active_box>("act_active_box", "id");
            return _actActiveBoxList;
        }
    }

    private CacheWrap<act_target_gift> _actTargetGiftList;
    public CacheWrap<act_target_gift> ActTargetGiftList
    {
        get
        {
            if (_actTargetGiftList == null)
                _actTargetGiftList = this.getJsonData<act_target_gift>("act_target_gift", "id");
            return _actTargetGiftList;
        }
    }

    private Hashtable _actVipRewardList;
    /// <summary>
    /// VIP reward rows keyed by vip_level, one per level; a repeated level makes Add throw.
    /// </summary>
    public Hashtable ActVipRewardList
    {
        get
        {

            if (_actVipRewardList == null)
            {
                _actVipRewardList = new Hashtable();

                JsonData json = this.getSegment("act_vip_reward");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    act_vip_reward info = json2info<act_vip_reward>(json[i]);

                    if (info != null)
                    {
                        _actVipRewardList.Add(info.vip_level, info);
                    }
                }
            }
            return _actVipRewardList;
        }
    }

    private Hashtable _actMealList;
    /// <summary>
    /// Meal activity rows keyed by id.
    /// </summary>
    public Hashtable ActMealList
    {
        get
        {

            if (_actMealList == null)
            {
                _actMealList = new Hashtable();

                JsonData json = this.getSegment("act_meal");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    act_meal info = json2info<act_meal>(json[i]);

                    if (info != null)
                    {
                        _actMealList.Add(info.id, info);
                    }
                }
            }
            return _actMealList;
        }
    }


    private CacheWrap<act_level_gift> _actLevelGiftList;
    public CacheWrap<act_level_gift> ActLevelGiftList
    {
        get
        {
            if (_actLevelGiftList == null)
                _actLevelGiftList = this.getJsonData<act_level_gift>("act_level_gift", "id");
            return _actLevelGiftList;
        }
    }

    private CacheWrap<act_week_card_bonus> _actWeekCardBonus;
    public CacheWrap<act_week_card_bonus> ActWeekCardBonusList
    {
        get
        {
            if (_actWeekCardBonus == null)
                _actWeekCardBonus = this.getJsonData<act_week_card_bonus>("act_week_card_bonus", "id");
            return _actWeekCardBonus;
        }
    }


    private CacheWrap<close_beta_reward> _closeBetaReward;
    public CacheWrap<close_beta_reward> CloseBetaRewardList
    {
        get
        {
            if (_closeBetaReward == null)
                _closeBetaReward = this.getJsonData<close_beta_reward>("close_beta_reward", "id");
            return _closeBetaReward;
        }
    }

    private Hashtable _actSevenNew;
    /// <summary>
    /// Rows mapped with json2info and keyed by id; a repeated id throws ArgumentException from Add.
    /// </summary>
    public Hashtable ActSevenNewList
    {
        get
        {
            if (_actSevenNew == null)
            {
                _actSevenNew = new Hashtable();
                var data = this.getSegment("act_seven_new");
                for (int i = 0, len = data.Count; i < len; i++)
                {
                    var info = json2info<act_seven_new>(data[i]);
                    _actSevenNew.Add(info.id, info);
                }
            }
            return _actSevenNew;
        }
    }




    private CacheWrap<hero_strategy> _heroStrategy;
    public CacheWrap<hero_strategy> HeroStrategyList
    {
        get
        {
            if (_heroStrategy == null)
                _heroStrategy = this.getJsonData<hero_strategy>("hero_strategy", "id");
            return _heroStrategy;
        }
    }

    private CacheWrap<hero_strategy_des> _heroStrategyDes;
    public CacheWrap<hero_strategy_des> HeroStrategyDesList
    {
        get
        {
            if (_heroStrategyDes == null)
                _heroStrategyDes = this.getJsonData<hero_strategy_des>("hero_strategy_des", "id");
            return _heroStrategyDes;
        }
    }

    private CacheWrap<union_donate> _unionDonate;
    public CacheWrap<union_donate> UnionDonateList
    {
        get
        {
            if (_unionDonate == null)
                _unionDonate = this.getJsonData<union_donate>("union_donate", "id");
            return _unionDonate;
        }
    }


    private CacheWrap<union_war_shop_refresh> _unionWarShopRefresh;
    public CacheWrap<union_war_shop_refresh> UnionWarShopRefreshList
    {
        get
        {
            if (_unionWarShopRefresh == null)
                _unionWarShopRefresh = this.getJsonData<union_war_shop_refresh>("union_war_shop_refresh", "num");
            return _unionWarShopRefresh;
        }
    }

    private CacheWrap<union_war_shop> _unionWarShop;
    public CacheWrap<union_war_shop> UnionWarShopList
    {
        get
        {
            if (_unionWarShop == null)
                _unionWarShop = this.getJsonData<union_war_shop>("union_war_shop", "id");
            return _unionWarShop;
        }
    }

    private CacheWrap<union_tournament_reward> _unionTournamentReward;
    public CacheWrap<union_tournament_reward> UnionTournamentRewardList
    {
        get
        {
            if (_unionTournamentReward == null)
                _unionTournamentReward = this.getJsonData<union_tournament_reward>("union_tournament_reward", "id");
            return _unionTournamentReward;
        }
    }

    private Hashtable _unionWarRewardLand;
    /// <summary>
    /// Land reward rows mapped with json2info and keyed by id; a repeated id throws
    /// ArgumentException from Add.
    /// </summary>
    public Hashtable UnionWarLandRewardList
    {
        get
        {
            if (_unionWarRewardLand == null)
            {
                _unionWarRewardLand = new Hashtable();
                JsonData json = this.getSegment("union_war_land_reward");
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    union_war_land_reward info = json2info<union_war_land_reward>(json[i]);
                    _unionWarRewardLand.Add(info.id, info);
                }
            }
            return _unionWarRewardLand;
        }
    }


    private CacheWrap<union_war_land> _unionWarLand;
    public CacheWrap<union_war_land> UnionWarLandList
    {
        get
        {
            if (_unionWarLand == null)
                _unionWarLand = this.getJsonData<union_war_land>("union_war_land", "id");
            return _unionWarLand;
        }
    }

    private CacheWrap<union_war_rank_reward> _unionWarRankReward;
    public CacheWrap<union_war_rank_reward> UnionWarRankRewardList
    {
        get
        {
            if (_unionWarRankReward == null)
                _unionWarRankReward = this.getJsonData<union_war_rank_reward>("union_war_rank_reward", "id");
            return _unionWarRankReward;
        }
    }

    private CacheWrap<union_war_card> _unionWarCard;
    public CacheWrap<union_war_card> UnionWarCardList
    {
        get
        {
            if (_unionWarCard == null)
                _unionWarCard = this.getJsonData<union_war_card>("union_war_card", "id");
            return _unionWarCard;
        }
    }

    private CacheWrap<union_level> _unionLevel;
    /// <summary>
    /// Union level rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<union_level> UnionLevelList
    {
        get
        {
            if (_unionLevel == null)
                _unionLevel = this.getJsonData<union_level>("union_level", "level");
            return _unionLevel;
        }
    }


    //--引导
    private CacheWrap<act_guide> _actGuide;
    public CacheWrap<act_guide> ActGuideList
    {
        get
        {
            if (_actGuide == null)
                _actGuide = this.getJsonData<act_guide>("act_guide", "id");
            return _actGuide;
        }
    }


    private CacheWrap<act_guide_key> _actGuideKey;
    public CacheWrap<act_guide_key> ActGuideKeyList
    {
        get
        {
            if (_actGuideKey == null)
                _actGuideKey = this.getJsonData<act_guide_key>("act_guide_key", "id");
            return _actGuideKey;
        }
    }



    private CacheWrap<act_neko> _actNeko;
    /// <summary>
    /// Rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<act_neko> ActNekoList
    {
        get
        {
            if (_actNeko == null)
                _actNeko = this.getJsonData<act_neko>("act_neko", "level");
            return _actNeko;
        }
    }

    private CacheWrap<act_neko_price> _actNekoPrice;
    public CacheWrap<act_neko_price> ActNekoPriceList
    {
        get
        {
            if (_actNekoPrice == null)
                _actNekoPrice = this.getJsonData<act_neko_price>("act_neko_price", "id");
            return _actNekoPrice;
        }
    }

    private CacheWrap<so_many_gold> _soManyGoldList;
    public CacheWrap<so_many_gold> SoManyGoldList
    {
        get
        {
            if (_soManyGoldList == null)
                _soManyGoldList = this.getJsonData<so_many_gold>("so_many_gold", "id");
            return _soManyGoldList;
        }
    }

    private Hashtable _actBubbleUpList;
    /// <summary>
    /// Bubble-up rows keyed by id, with the segment fetched before the field is set, as in
    /// SignInList.
    /// </summary>
    public Hashtable ActBubbleUpList
    {
        get
        {

            if (_actBubbleUpList == null)
            {
                JsonData json = this.getSegment("act_bubble_up");
                _actBubbleUpList = new Hashtable();

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    act_bubble_up info = json2info<act_bubble_up>(json[i]);

                    if (info != null)
                    {
                        _actBubbleUpList.Add(info.id, info);
                    }
                }
            }
            return _actBubbleUpList;
        }
    }

    private CacheWrap<act_magical_girl_buy> _actMagicalGirlBuyList;
    public CacheWrap<act_magical_girl_buy> ActMagicalGirlBuyList
    {
        get
        {
            if (_actMagicalGirlBuyList == null)
                _actMagicalGirlBuyList = this.getJsonData<act_magical_girl_buy>("act_magical_girl_buy", "num");
            return _actMagicalGirlBuyList;
        }
    }



    private Hashtable _newEquipComposeList;
    /// <summary>
    /// Equip compose rows mapped and keyed by id, with the segment read before the field is
    /// assigned.
    /// </summary>
    public Hashtable NewEquipComposeList
    {
        get
        {

            if (_newEquipComposeList == null)
            {
                JsonData json = this.getSegment("new_equip_compose");
                _newEquipComposeList = new Hashtable();

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    new_equip_compose info = json2info<new_equip_compose>(json[i]);

                    if (info != null)
                    {
                        _newEquipComposeList.Add(info.id, info);
                    }
                }
            }
            return _newEquipComposeList;
        }
    }

    private CacheWrap<new_equip_bonus> _newEquipBonusList;
    public CacheWrap<new_equip_bonus> NewEquipBonusList
    {
        get
        {
            if (_newEquipBonusList == null)
                _newEquipBonusList = this.getJsonData<new_equip_bonus>("new_equip_bonus", "id");
            return _newEquipBonusList;
        }
    }

    private CacheWrap<act_luck_card_bonus> _actLuckCardBonusList;
    public CacheWrap<act_luck_card_bonus> ActLuckCardBonusList
    {
        get
        {
            if (_actLuckCardBonusList == null)
                _actLuckCardBonusList = this.getJsonData<act_luck_card_bonus>("act_luck_card_bonus", "id");
            return _actLuckCardBonusList;
        }
    }

    private CacheWrap<hero_sp_weapon_type> _heroSpWeaponTypeList;
    /// <summary>
    /// Keyed by the integer type column.
    /// </summary>
    public CacheWrap<hero_sp_weapon_type> HeroSpWeaponTypeList
    {
        get
        {
            if (_heroSpWeaponTypeList == null)
                _heroSpWeaponTypeList = this.getJsonData<hero_sp_weapon_type>("hero_sp_weapon_type", "type");
            return _heroSpWeaponTypeList;
        }
    }


    private CacheWrap<hero_sp_weapon_level> _heroSpWeaponLevelList;
    /// <summary>
    /// Level rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<hero_sp_weapon_level> HeroSpWeaponLevelList
    {
        get
        {
            if (_heroSpWeaponLevelList == null)
            {
                _heroSpWeaponLevelList = this.getJsonData<hero_sp_weapon_level>("hero_sp_weapon_level", "level");
                // After the segment's rows are loaded, a default-constructed hero_sp_weapon_level
                // is added under 0, so a lookup for level 0 finds an entry built from defaults.
                // This happens only on the first load.
                _heroSpWeaponLevelList.Add(0, new hero_sp_weapon_level());
            }
            return _heroSpWeaponLevelList;
        }
    }

    private Hashtable _cardCollectListList;
    /// <summary>
    /// Card-collect rows mapped with json2info and keyed by id.
    /// </summary>
    public Hashtable CardCollectListList
    {
        get
        {

            if (_cardCollectListList == null)
            {
                _cardCollectListList = new Hashtable();

                JsonData json = this.getSegment("card_collect_list");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    card_collect_list info = json2info<card_collect_list>(json[i]);

                    if (info != null)
                    {
                        _cardCollectListList.Add(info.id, info);
                    }
                }
            }
            return _cardCollectListList;
        }
    }





    private Hashtable _cardCollectChannelList;
    /// <summary>
    /// Channel rows keyed by a combined text key built from two columns.
    /// </summary>
    public Hashtable CardCollectChannelList
    {
        get
        {
            if (_cardCollectChannelList == null)
            {
                JsonData json = this.getSegment("card_collect_channel");
                _cardCollectChannelList = new Hashtable();
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    card_collect_channel info = json2info<card_collect_channel>(json[i]);
                    // id and channel are concatenated as text with nothing between them: id 12 and
                    // channel 3 give "123". Lookups must build the string the same way.
                    _cardCollectChannelList.Add(info.id + "" + info.channel, info);
                }
            }

            return _cardCollectChannelList;
        }
    }

    private CacheWrap<card_collect_reward> _cardCollectRewardList;
    public CacheWrap<card_collect_reward> CardCollectRewardList
    {
        get
        {
            if (_cardCollectRewardList == null)
                _cardCollectRewardList = this.getJsonData<card_collect_reward>("card_collect_reward", "id");
            return _cardCollectRewardList;
        }
    }

    private CacheWrap<kingwar_card> _kingwarCardList;
    public CacheWrap<kingwar_card> KingwarCardList
    {
        get
        {
            if (_kingwarCardList == null)
                _kingwarCardList = this.getJsonData<kingwar_card>("kingwar_card", "id");
            return _kingwarCardList;
        }
    }

    private CacheWrap<kingwar_crystal_exchange> _kingwarCrystalExchangeList;
    public CacheWrap<kingwar_crystal_exchange> KingwarCrystalExchangeList
    {
        get
        {
            if (_kingwarCrystalExchangeList == null)
                _kingwarCrystalExchangeList = this.getJsonData<kingwar_crystal_exchange>("kingwar_crystal_exchange", "id");
            return _kingwarCrystalExchangeList;
        }
    }

    private CacheWrap<hero_fuse_info> _heroFuseInfoList;
    public CacheWrap<hero_fuse_info> HeroFuseInfoList
    {
        get
        {
            if (_heroFuseInfoList == null)
                _heroFuseInfoList = this.getJsonData<hero_fuse_info>("hero_fuse_info", "id");
            return _heroFuseInfoList;
        }
    }

    private Hashtable _combineSkillInfoList;
    public Hashtable CombineSkillInfoList
    {
        get
        {

            if (_combineSkillInfoList == null)
            {
                _combineSkillInfoList = new Hashtable();

                JsonData json = this.getSegment("combine_skill_info");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    combine_skill_info info = json2info<combine_skill_info>(json[i]);

                    if (info != null)
                    {
                        _combineSkillInfoList.Add(info.id, info);
                    }
                }
            }
            return _combineSkillInfoList;
        }
    }

    //wow start=======================================================
    //迷雾之城地图
    private CacheWrap<wow_city_map> _wowCityMapList;
    /// <summary>
    /// City-map rows keyed by id.
    /// </summary>
    public CacheWrap<wow_city_map> WowCityMapList
    {
        get
        {
            if (_wowCityMapList == null)
                _wowCityMapList = this.getJsonData<wow_city_map>("wow_city_map", "id");
            return _wowCityMapList;
        }
    }
    //迷雾之城地图区域
    private CacheWrap<wow_city_area> _wowCityAreaList;
    public CacheWrap<wow_city_area> WowCityAreaList
    {
        get
        {
            if (_wowCityAreaList == null)
                _wowCityAreaList = this.getJsonData<wow_city_area>("wow_city_area", "id");
            return _wowCityAreaList;
        }
    }
    //科技
    private CacheWrap<wow_city_science> _wowCityScienceList;
    public CacheWrap<wow_city_science> WowCityScienceList
    {
        get
        {
            if (_wowCityScienceList == null)
                _wowCityScienceList = this.getJsonData<wow_city_science>("wow_city_science", "id");
            return _wowCityScienceList;
        }
    }
    //科技等级
    private CacheWrap<wow_city_science_level> _wowCityScienceLevelList;
    /// <summary>
    /// Science-level rows keyed by id, not by level.
    /// </summary>
    public CacheWrap<wow_city_science_level> WowCityScienceLevelList
    {
        get
        {
            if (_wowCityScienceLevelList == null)
                _wowCityScienceLevelList = this.getJsonData<wow_city_science_level>("wow_city_science_level", "id");
            return _wowCityScienceLevelList;
        }
    }
    //科技种类
    private CacheWrap<wow_science_type> _wowScienceTypeList;
    public CacheWrap<wow_science_type> WowScienceTypeList
    {
        get
        {
            if (_wowScienceTypeList == null)
                _wowScienceTypeList = this.getJsonData<wow_science_type>("wow_science_type", "id");
            return _wowScienceTypeList;
        }
    }

    //个人建筑列表
    private Hashtable _wowPersonalBuildingInfoList;
    /// <summary>
    /// Personal building rows mapped and keyed by id.
    /// </summary>
    public Hashtable WowPersonalBuildingInfoList
    {
        get
        {

            if (_wowPersonalBuildingInfoList == null)
            {
                _wowPersonalBuildingInfoList = new Hashtable();

                JsonData json = this.getSegment("wow_personal_building_info");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    wow_personal_building_info info = json2info<wow_personal_building_info>(json[i]);

                    if (info != null)
                    {
                        _wowPersonalBuildingInfoList.Add(info.id, info);
                    }
                }
            }
            return _wowPersonalBuildingInfoList;
        }
    }

    //要塞
    private CacheWrap<wow_fortress_level> _wowFortressLevelList;
    /// <summary>
    /// Fortress rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<wow_fortress_level> WowFortressLevelList
    {
        get
        {
            if (_wowFortressLevelList == null)
                _wowFortressLevelList = this.getJsonData<wow_fortress_level>("wow_fortress_level", "level");
            return _wowFortressLevelList;
        }
    }
    //wow end=======================================================

    private CacheWrap<new_equip_decompose> _newEquipDecomposeList;
    public CacheWrap<new_equip_decompose> NewEquipDecomposeList
    {
        get
        {
            if (_newEquipDecomposeList == null)
                _newEquipDecomposeList = this.getJsonData<new_equip_decompose>("new_equip_decompose", "id");
            return _newEquipDecomposeList;
        }
    }

    private CacheWrap<new_equip_exchange> _newEquipExchangeList;
    public CacheWrap<new_equip_exchange> NewEquipExchangeList
    {
        get
        {
            if (_newEquipExchangeList == null)
                _newEquipExchangeList = this.getJsonData<new_equip_exchange>("new_equip_exchange", "id");
            return _newEquipExchangeList;
        }
    }



    private Hashtable _newEquipGuideList;
    public Hashtable NewEquipGuideList
    {
        get
        {

            if (_newEquipGuideList == null)
            {
                _newEquipGuideList = new Hashtable();

                JsonData json = this.getSegment("new_equip_guide");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    new_equip_guide info = json2info<new_equip_guide>(json[i]);

                    if (info != null)
                    {
                        _newEquipGuideList.Add(info.id, info);
                    }
                }
            }
            return _newEquipGuideList;
        }
    }

    private CacheWrap<hero_level_bonus> _heroLevelBonusList;
    public CacheWrap<hero_level_bonus> HeroLevelBonusList
    {
        get
        {
            if (_heroLevelBonusList == null)
                _heroLevelBonusList = this.getJsonData<hero_level_bonus>("hero_level_bonus", "id");
            return _heroLevelBonusList;
        }
    }

    private CacheWrap<red_packet> _redPacketList;
    public CacheWrap<red_packet> RedPacketList
    {
        get
        {
            if (_redPacketList == null)
                _redPacketList = this.getJsonData<red_packet>("red_packet", "id");
            return _redPacketList;
        }
    }

    private Hashtable _releaseLogsList;
    /// <summary>
    /// Release-log rows keyed by id.
    /// </summary>
    public Hashtable ReleaseLogsList
    {
        get
        {

            if (_releaseLogsList == null)
            {
                _releaseLogsList = new Hashtable();
                JsonData json = this.getSegment("release_logs");
                // Returns early, leaving the table empty, when the parsed segment serializes to an
                // empty string, as MallList does.
                if (json.ToJson() == string.Empty) return _releaseLogsList;
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    release_logs info = json2info<release_logs>(json[i]);

                    if (info != null)
                    {
                        _releaseLogsList.Add(info.id, info);
                    }
                }
            }
            return _releaseLogsList;
        }

    }

    private CacheWrap<hero_num> _heroNumList;
    /// <summary>
    /// Hero-count rows keyed by the integer num column.
    /// </summary>
    public CacheWrap<hero_num> HeroNumList
    {
        get
        {
            if (_heroNumList == null)
                _heroNumList = this.getJsonData<hero_num>("hero_num", "num", true);
            return _heroNumList;
        }
    }

    private CacheWrap<hero_comment> _heroCommentList;
    public CacheWrap<hero_comment> HeroCommentList
    {
        get
        {
            if (_heroCommentList == null)
                _heroCommentList = this.getJsonData<hero_comment>("hero_comment", "id");
            return _heroCommentList;
        }
    }

    /// <summary>
    /// id-keyed table of all collect rows. The four ArrayLists below hold the same objects, split
    /// by chapter 1 to 4.
    /// </summary>
    private Hashtable _heroCollectInfoList;
    private ArrayList _heroCollectInfoList1;
    private ArrayList _heroCollectInfoList2;
    private ArrayList _heroCollectInfoList3;
    private ArrayList _heroCollectInfoList4;
    /// <summary>
    /// Filling this table also creates and fills the four chapter lists; that happens nowhere else,
    /// so getCollectInfoByChapter depends on this getter having run.
    /// </summary>
    public Hashtable HeroCollectInfoList
    {
        get
        {

            if (_heroCollectInfoList == null)
            {
                _heroCollectInfoList = new Hashtable();
                _heroCollectInfoList1 = new ArrayList();
                _heroCollectInfoList2 = new ArrayList();
                _heroCollectInfoList3 = new ArrayList();
                _heroCollectInfoList4 = new ArrayList();
                JsonData json = this.getSegment("hero_collect_info");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_collect_info info = json2info<hero_collect_info>(json[i]);

                    if (info != null)
                    {
                        _heroCollectInfoList.Add(info.id, info);
                        // Rows with a chapter outside 1 to 4 are kept only in the id table. Within
                        // a chapter, the list order follows the segment order.
                        switch (info.chapter)
                        {
                            case 1:
                                _heroCollectInfoList1.Add(info);
                                break;
                            case 2:
                                _heroCollectInfoList2.Add(info);
                                break;
                            case 3:
                                _heroCollectInfoList3.Add(info);
                                break;
                            case 4:
                                _heroCollectInfoList4.Add(info);
                                break;
                        }
                    }
                }
            }
            return _heroCollectInfoList;
        }
    }

    /// <summary>
    /// Returns the shared list for chapters 1 to 4 and null for any other number. It also returns
    /// null before HeroCollectInfoList has been read. The list is the cached one, so any change to
    /// it is seen by every caller.
    /// </summary>
    public ArrayList getCollectInfoByChapter(int chapter)
    {
        switch (chapter)
        {
            case 1:
                return _heroCollectInfoList1;
            case 2:
                return _heroCollectInfoList2;
            case 3:
                return _heroCollectInfoList3;
            case 4:
                return _heroCollectInfoList4;
        }

        return null;
    }

    private Hashtable _heroCollectChapterList;
    /// <summary>
    /// Chapter rows keyed by chapter_id rather than id.
    /// </summary>
    public Hashtable HeroCollectChapterList
    {
        get
        {
            if (_heroCollectChapterList == null)
            {
                _heroCollectChapterList = new Hashtable();
                JsonData json = this.getSegment("hero_collect_chapter");
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_collect_chapter info = json2info<hero_collect_chapter>(json[i]);

                    if (info != null)
                    {
                        _heroCollectChapterList.Add(info.chapter_id, info);
                    }
                }
            }
            return _heroCollectChapterList;
        }
    }


    private CacheWrap<hero_collect_count> _heroCollectCountList;
    /// <summary>
    /// Keyed by the integer req_num column, so a lookup passes the required count.
    /// </summary>
    public CacheWrap<hero_collect_count> HeroCollectCountList
    {
        get
        {
            if (_heroCollectCountList == null)
                _heroCollectCountList = this.getJsonData<hero_collect_count>("hero_collect_count", "req_num");
            return _heroCollectCountList;
        }
    }

    private Hashtable _heroCollectInfoIndexsList;
    /// <summary>
    /// Key/value map copied from a JSON object segment.
    /// </summary>
    public Hashtable HeroCollectInfoIndexsList
    {
        get
        {

            if (_heroCollectInfoIndexsList == null)
            {
                _heroCollectInfoIndexsList = new Hashtable();

                JsonData json = this.getSegment("hero_collect_info_indexs");

                // Casts the parsed segment to IDictionary and copies each member with both key and
                // value turned into strings, so a number value 15 is stored as "15".
                var data = json as IDictionary;
                foreach (DictionaryEntry pair in data)
                {
                    string key = pair.Key.ToString();
                    string val = pair.Value.ToString();
                    _heroCollectInfoIndexsList.Add(key, val);
                }
            }
            return _heroCollectInfoIndexsList;
        }
    }


    private Hashtable _heroCollectRewardList;
    public Hashtable HeroCollectRewardList
    {
        get
        {

            if (_heroCollectRewardList == null)
            {
                _heroCollectRewardList = new Hashtable();

                JsonData json = this.getSegment("hero_collect_reward");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    hero_collect_reward info = json2info<hero_collect_reward>(json[i]);

                    if (info != null)
                    {
                        _heroCollectRewardList.Add(info.id, info);
                    }
                }
            }
            return _heroCollectRewardList;
        }
    }




    private Hashtable _weaponTypeChangeList;
    /// <summary>
    /// Weapon-type change rows mapped and keyed by id.
    /// </summary>
    public Hashtable WeaponTypeChangeList
    {
        get
        {
            if (_weaponTypeChangeList == null)
            {
                _weaponTypeChangeList = new Hashtable();

                JsonData json = this.getSegment("weapon_type_change");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    weapon_type_change info = json2info<weapon_type_change>(json[i]);

                    if (info != null)
                    {
                        _weaponTypeChangeList.Add(info.id, info);
                    }
                }
            }
            return _weaponTypeChangeList;
        }
    }

    private CacheWrap<weapon_type_info> _weaponTypeInfoList;
    /// <summary>
    /// Weapon-type rows keyed by id.
    /// </summary>
    public CacheWrap<weapon_type_info> WeaponTypeInfoListList
    {
        get
        {
            if (_weaponTypeInfoList == null)
            {
                _weaponTypeInfoList = this.getJsonData<weapon_type_info>("weapon_type_info", "id");
            }
            return _weaponTypeInfoList;
        }
    }



    private CacheWrap<weapon_type_level> _weaponTypeLevelList;
    /// <summary>
    /// Weapon-type level rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<weapon_type_level> WeaponTypeLevelListList
    {
        get
        {
            if (_weaponTypeLevelList == null)
            {
                _weaponTypeLevelList = this.getJsonData<weapon_type_level>("weapon_type_level", "level");
            }
            return _weaponTypeLevelList;
        }
    }

    private Hashtable _weaponTypeBonusList;
    /// <summary>
    /// Weapon-type bonus rows mapped and keyed by id.
    /// </summary>
    public Hashtable WeaponTypeBonusList
    {
        get
        {

            if (_weaponTypeBonusList == null)
            {
                JsonData json = this.getSegment("weapon_type_bonus");
                _weaponTypeBonusList = new Hashtable();

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    weapon_type_bonus info = json2info<weapon_type_bonus>(json[i]);

                    if (info != null)
                    {
                        _weaponTypeBonusList.Add(info.id, info);
                    }
                }
                // Empties the parsed segment once every row has been mapped. The objects in the
                // table came from json2info, which goes through JSON text, so they do not refer to
                // these rows and are unaffected.
                json.Clear();
            }
            return _weaponTypeBonusList;
        }
    }



    private CacheWrap<league_war_event> _leagueWarEventList;
    public CacheWrap<league_war_event> LeagueWarEventList
    {
        get
        {
            if (_leagueWarEventList == null)
                _leagueWarEventList = this.getJsonData<league_war_event>("league_war_event", "id");
            return _leagueWarEventList;
        }
    }

    private CacheWrap<fb_chapter> _fbChapterList;
    public CacheWrap<fb_chapter> FbChapterList
    {
        get
        {
            if (_fbChapterList == null)
                _fbChapterList = this.getJsonData<fb_chapter>("fb_chapter", "id");
            return _fbChapterList;
        }
    }

    private CacheWrap<fb_search> _fbSearchList;
    public CacheWrap<fb_search> FbSearchList
    {
        get
        {
            if (_fbSearchList == null)
                _fbSearchList = this.getJsonData<fb_search>("fb_search", "id");
            return _fbSearchList;
        }
    }

    private CacheWrap<fb_event> _fbEventList;
    public CacheWrap<fb_event> FbEventList
    {
        get
        {
            if (_fbEventList == null)
                _fbEventList = this.getJsonData<fb_event>("fb_event", "id");
            return _fbEventList;
        }
    }

    private Hashtable _chatRobotList;
    /// <summary>
    /// Chat robots for the current server day, keyed by id.
    /// </summary>
    public Hashtable ChatRobotList
    {
        get
        {

            if (_chatRobotList == null)
            {
                _chatRobotList = new Hashtable();

                JsonData json = this.getSegment("chat_robot");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    chat_robot info = json2info<chat_robot>(json[i]);

                    // Keeps only robots whose server_day equals the role's current one from the
                    // Data property, so Data must be set before the first read. The filter runs
                    // once: a later change of server_day does not refresh the table, and rows for
                    // other days are gone with the consumed segment.
                    if (Data.role.server_day == info.server_day)
                    {
                        _chatRobotList.Add(info.id, info);
                    }
                }
            }
            return _chatRobotList;
        }
    }


    private CacheWrap<guide> _guideList;
    public CacheWrap<guide> GuideList
    {
        get
        {
            if (_guideList == null)
                _guideList = this.getJsonData<guide>("guide", "id");
            return _guideList;
        }
    }

    private CacheWrap<guide_trigger> _guideTriggerList;
    /// <summary>
    /// Trigger rows keyed by the key column as strings (isInt false).
    /// </summary>
    public CacheWrap<guide_trigger> GuideTriggerList
    {
        get
        {
            if (_guideTriggerList == null)
                _guideTriggerList = this.getJsonData<guide_trigger>("guide_trigger", "key", false);
            return _guideTriggerList;
        }
    }


    //========================= vip start

    private Hashtable _vipList;
    /// <summary>
    /// VIP rows keyed by level; a repeated level makes Add throw.
    /// </summary>
    public Hashtable VipList
    {
        get
        {

            if (_vipList == null)
            {
                _vipList = new Hashtable();
                JsonData json = this.getSegment("vip");
                for (int i = 0, length = json.Count; i < length; i++)
                {
                    vip info = json2info<vip>(json[i]);
                    if (info != null)
                    {
                        _vipList.Add(info.level, info);
                    }
                }
            }
            return _vipList;
        }
    }



    private CacheWrap<act_active_day> _actActiveDayList;
    /// <summary>
    /// Daily activity rows keyed by id.
    /// </summary>
    public CacheWrap<act_active_day> ActActiveDayList
    {
        get
        {
            if (_actActiveDayList == null)
                _actActiveDayList = this.getJsonData<act_active_day>("act_active_day", "id");
            return _actActiveDayList;
        }
    }

    private CacheWrap<act_active_new> _actActiveNewList;
    public CacheWrap<act_active_new> ActActiveNewList
    {
        get
        {
            if (_actActiveNewList == null)
                _actActiveNewList = this.getJsonData<act_active_new>("act_active_new", "id");
            return _actActiveNewList;

        }
    }

    private Hashtable _enemyEvaluateList;
    /// <summary>
    /// Evaluation ranges keyed by id; getDescByCpi scans their values, not their keys.
    /// </summary>
    public Hashtable EnemyEvaluateList
    {
        get
        {

            if (_enemyEvaluateList == null)
            {
                _enemyEvaluateList = new Hashtable();

                JsonData json = this.getSegment("enemy_evaluate");

                for (int i = 0, length = json.Count; i < length; i++)
                {
                    enemy_evaluate info = json2info<enemy_evaluate>(json[i]);

                    if (info != null)
                    {
                        _enemyEvaluateList.Add(info.id, info);
                    }
                }
            }
            return _enemyEvaluateList;
        }
    }

    private CacheWrap<loading_tips> _loadingTipsList;
    /// <summary>
    /// Loading tips keyed by id.
    /// </summary>
    public CacheWrap<loading_tips> LoadingTipsList
    {
        get
        {
            if (_loadingTipsList == null)
                _loadingTipsList = this.getJsonData<loading_tips>("loading_tips", "id");
            return _loadingTipsList;
        }
    }





    //wow start===========================================
    //迷雾之城地图
    private CacheWrap<wow_map> _wowMapList;
    /// <summary>
    /// Map rows keyed by id as strings (isInt false), so map lookups pass the id as text.
    /// </summary>
    public CacheWrap<wow_map> WowMapList
    {
        get
        {
            if (_wowMapList == null)
                _wowMapList = this.getJsonData<wow_map>("wow_map", "id", false);
            return _wowMapList;
        }
    }

    //购买资源
    private CacheWrap<wow_buy_resource> _wowBuyResourceList;
    /// <summary>
    /// Resource-purchase rows keyed by id.
    /// </summary>
    public CacheWrap<wow_buy_resource> WowBuyResourceList
    {
        get
        {
            if (_wowBuyResourceList == null)
                _wowBuyResourceList = this.getJsonData<wow_buy_resource>("wow_buy_resource", "id");
            return _wowBuyResourceList;
        }
    }
    //矿脉信息
    private CacheWrap<wow_mine_info> _wowMineInfoList;
    public CacheWrap<wow_mine_info> WowMineInfoList
    {
        get
        {
            if (_wowMineInfoList == null)
                _wowMineInfoList = this.getJsonData<wow_mine_info>("wow_mine_info", "id");
            return _wowMineInfoList;
        }
    }
    //抢夺倍率配置
    private CacheWrap<wow_rob_multi> _wowRobMultiList;
    public CacheWrap<wow_rob_multi> WowRobMultiList
    {
        get
        {
            if (_wowRobMultiList == null)
                _wowRobMultiList = this.getJsonData<wow_rob_multi>("wow_rob_multi", "id");
            return _wowRobMultiList;
        }
    }
    //迷雾之城掠夺几率
    private CacheWrap<wow_rob_rate> _wowRobRateList;
    /// <summary>
    /// Keyed by the integer rob_num column, so a lookup passes the count of robberies.
    /// </summary>
    public CacheWrap<wow_rob_rate> WowRobRateList
    {
        get
        {
            if (_wowRobRateList == null)
                _wowRobRateList = this.getJsonData<wow_rob_rate>("wow_rob_rate", "rob_num");
            return _wowRobRateList;
        }
    }
    //兵营信息
    private CacheWrap<wow_troop_info> _wowTroopInfoList;
    public CacheWrap<wow_troop_info> WowTroopInfoList
    {
        get
        {
            if (_wowTroopInfoList == null)
                _wowTroopInfoList = this.getJsonData<wow_troop_info>("wow_troop_info", "level");
            return _wowTroopInfoList;
        }
    }
    //兵营武器类型倍率
    private CacheWrap<wow_troop_multi> _wowTroopMultiList;
    /// <summary>
    /// Keyed by the integer weapon_type column, so there is one multiplier row per weapon type.
    /// </summary>
    public CacheWrap<wow_troop_multi> WowTroopMultiList
    {
        get
        {
            if (_wowTroopMultiList == null)
                _wowTroopMultiList = this.getJsonData<wow_troop_multi>("wow_troop_multi", "weapon_type");
            return _wowTroopMultiList;
        }
    }
    //联盟战力
    private CacheWrap<wow_alliance_power> _wowAlliancePowerList;
    public CacheWrap<wow_alliance_power> WowAlliancePowerList
    {
        get
        {
            if (_wowAlliancePowerList == null)
                _wowAlliancePowerList = this.getJsonData<wow_alliance_power>("wow_alliance_power", "id");
            return _wowAlliancePowerList;
        }
    }
    //符文
    private CacheWrap<wow_rune_info> _wowRuneInfoList;
    public CacheWrap<wow_rune_info> WowRuneInfoList
    {
        get
        {
            if (_wowRuneInfoList == null)
                _wowRuneInfoList = this.getJsonData<wow_rune_info>("wow_rune_info", "id");
            return _wowRuneInfoList;
        }
    }

    //符文附魔
    private CacheWrap<wow_rune_enchant> _wowRuneEnchantList;
    public CacheWrap<wow_rune_enchant> WowRuneEnchantList
    {
        get
        {
            // Enchant rows keyed by the integer quality column.
            if (_wowRuneEnchantList == null)
                _wowRuneEnchantList = this.getJsonData<wow_rune_enchant>("wow_rune_enchant", "quality");
            return _wowRuneEnchantList;
        }
    }

    //符文附魔升级
    private CacheWrap<wow_rune_evolution> _wowRuneEvolutionList;
    public CacheWrap<wow_rune_evolution> WowRuneEvolutionList
    {
        get
        {
            // Evolution rows keyed by the integer evolution_level column.
            if (_wowRuneEvolutionList == null)
                _wowRuneEvolutionList = this.getJsonData<wow_rune_evolution>("wow_rune_evolution", "evolution_level");
            return _wowRuneEvolutionList;
        }
    }
    //符文套装
    private CacheWrap<wow_rune_suit> _wowRuneSuitList;
    public CacheWrap<wow_rune_suit> WowRuneSuitList
    {
        get
        {
            if (_wowRuneSuitList == null)
                _wowRuneSuitList = this.getJsonData<wow_rune_suit>("wow_rune_suit", "id");
            return _wowRuneSuitList;
        }
    }

    //任务
    private CacheWrap<wow_mission_info> _wowMissonList;
    /// <summary>
    /// Mission rows keyed by id.
    /// </summary>
    public CacheWrap<wow_mission_info> WowMissonList
    {
        get
        {
            if (_wowMissonList == null)
                _wowMissonList = this.getJsonData<wow_mission_info>("wow_mission_info", "id");
            return _wowMissonList;
        }
    }
    //每日奖励
    private CacheWrap<wow_daily_reward> _wowDailyReward;
    /// <summary>
    /// Daily reward rows keyed by id.
    /// </summary>
    public CacheWrap<wow_daily_reward> WowDailyReward
    {
        get
        {
            if (_wowDailyReward == null)
                _wowDailyReward = this.getJsonData<wow_daily_reward>("wow_daily_reward", "id");
            return _wowDailyReward;
        }
    }

    private CacheWrap<wow_siege_rank_reward> _wowSiegeRankReward;
    public CacheWrap<wow_siege_rank_reward> WowSiegeRankReward
    {
        get
        {
            if (_wowSiegeRankReward == null)
                _wowSiegeRankReward = this.getJsonData<wow_siege_rank_reward>("wow_siege_rank_reward", "id");
            return _wowSiegeRankReward;
        }
    }
    //wow end========================================



    private CacheWrap<league_war_cd_pay> _leagueWarCdPayList;
    /// <summary>
    /// Cooldown-pay rows keyed by the integer num column.
    /// </summary>
    public CacheWrap<league_war_cd_pay> LeagueWarCdPayList
    {
        get
        {
            if (_leagueWarCdPayList == null)
                _leagueWarCdPayList = this.getJsonData<league_war_cd_pay>("league_war_cd_pay", "num");
            return _leagueWarCdPayList;
        }
    }

    private CacheWrap<union_position> _unionPositionList;
    /// <summary>
    /// Keyed by the integer position_id column, not id.
    /// </summary>
    public CacheWrap<union_position> UnionPositionList
    {
        get
        {
            if (_unionPositionList == null)
                _unionPositionList = this.getJsonData<union_position>("union_position", "position_id");
            return _unionPositionList;
        }
    }

    private CacheWrap<error_code> _errorCodeList;
    /// <summary>
    /// Error-code rows keyed by id as strings (isInt false), so a code must be looked up by its
    /// text form.
    /// </summary>
    public CacheWrap<error_code> ErrorCodeList
    {
        get
        {
            if (_errorCodeList == null)
                _errorCodeList = this.getJsonData<error_code>("error_code", "id", false);
            return _errorCodeList;
        }
    }


    //wow start ==================================
    //联盟等级
    private CacheWrap<wow_alliance_level> _wowalliancelevelList;
    /// <summary>
    /// Alliance level rows keyed by the integer level column.
    /// </summary>
    public CacheWrap<wow_alliance_level> WowalliancelevelList
    {
        get
        {
            if (_wowalliancelevelList == null)
                _wowalliancelevelList = this.getJsonData<wow_alliance_level>("wow_alliance_level", "level");
            return _wowalliancelevelList;
        }
    }
    //联盟建筑
    private CacheWrap<wow_alliance_building_info> _wowAllianceBuildingInfoList;
    public CacheWrap<wow_alliance_building_info> WowAllianceBuildingInfoList
    {
        get
        {
            if (_wowAllianceBuildingInfoList == null)
                _wowAllianceBuildingInfoList = this.getJsonData<wow_alliance_building_info>("wow_alliance_building_info", "id");
            return _wowAllianceBuildingInfoList;
        }
    }
    //wow end ====================================

    private CacheWrap<act_anniversary> _actAnniversaryList;
    /// <summary>
    /// The three anniversary wrappers here are all int-keyed by id.
    /// </summary>
    public CacheWrap<act_anniversary> actAnniversaryList
    {
        get
        {
            if (_actAnniversaryList == null)
                _actAnniversaryList = this.getJsonData<act_anniversary>("act_anniversary", "id");
            return _actAnniversaryList;
        }
    }

    private CacheWrap<act_anniversary_day> _actAnniversarydayList;
    public CacheWrap<act_anniversary_day> actAnniversarydayList
    {
        get
        {
            if (_actAnniversarydayList == null)
                _actAnniversarydayList = this.getJsonData<act_anniversary_day>("act_anniversary_day", "id");
            return _actAnniversarydayList;
        }
    }

    private CacheWrap<act_anniversary_exchange> _actAnniversaryexchangeList;
    public CacheWrap<act_anniversary_exchange> actAnniversaryexchangeList
    {
        get
        {
            if (_actAnniversaryexchangeList == null)
                _actAnniversaryexchangeList = this.getJsonData<act_anniversary_exchange>("act_anniversary_exchange", "id");
            return _actAnniversaryexchangeList;
        }
    }

    /// <summary>
    /// Returns the enemy_evaluate description whose range contains the target's cpi as a percentage
    /// of our own, or an empty string when no range does.
    /// </summary>
    public string getDescByCpi(int selfCpi, int targetCpi)
    {
        // Float division gives the ratio in percent: self 2000 and target 1500 give 75, and target
        // 3000 gives 150. A selfCpi of 0 gives infinity, or NaN when targetCpi is also 0. NaN
        // fails every comparison below, and infinity matches no range with a finite max, so both
        // end in the empty result.
        float tp = (float)targetCpi / (float)selfCpi * 100;
        ICollection collection = EnemyEvaluateList.Values;

        foreach (enemy_evaluate info in collection)
        {
            // Ranges include min and exclude max: with ranges 50–75 and 75–100, the value 75 picks
            // the second. If ranges overlap, whichever comes first in Hashtable order wins.
            if (tp >= info.cpi_rate_min && tp < info.cpi_rate_max)
            {
                return info.desc;
            }
        }
        return string.Empty;
    }



    /// <summary>
    /// Publishes this object as the static Instance; until it runs, Instance throws. Calling it on
    /// another CacheData replaces the published one.
    /// </summary>
    public void InitCache()
    {

        _instance = this;
    }


    #region 工具
    /// <summary>
    /// 通过表名 value 和键值 key 取得一个数据集合
    /// </summary>
    /// <param name="key">通过数据表 values 列取键,如果 值要转化为string必须调用ToString();</param>
    /// <param name="isInt">是否将key转化为int</param>
    /// <returns></returns>
    private CacheWrap<T> getJsonData<T>(string value, string key, bool isInt = true)
    {
        // Builds a new wrapper on every call. Callers store it in their own field, and that field
        // is what keeps a table from being built twice.
        CacheWrap<T> _jsonDates = new CacheWrap<T>();
        // A missing or already consumed segment comes back null, and json.Count then throws
        // NullReferenceException, so each table name can back only one call of this method.
        JsonData json = this.getSegment(value);

        for (int i = 0, length = json.Count; i < length; i++)
        {
            // With isInt, the key column is printed and parsed as Int32: both 12 and "12" become
            // 12, while "12a" or 1.5 throw FormatException. Without it, the printed text is used,
            // so 12 becomes "12". The full JsonData row is stored, not a mapped object.
            if (isInt)
                _jsonDates.Add(
                    System.Convert.ToInt32(json[i][key].ToString()),
                    json[i]
                    );
            else
                _jsonDates.Add(
                json[i][key].ToString(),
                    json[i]
                    );

        }
        return _jsonDates;
    }


    /// <summary>
    /// Jsons to info.
    /// </summary>
    /// <returns>The info.</returns>
    /// <param name="json">Json.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T json2info<T>(JsonData json)
    {
        // Serializes the row back to JSON text and maps that text onto T with LitJson, so the
        // result shares nothing with the JsonData row. Each call costs one serialization and one
        // parse.
        T info = (T)JsonMapper.ToObject<T>(json.ToJson());

        return info;
    }

    /// <summary>
    /// Global access point for the cache once InitCache has run.
    /// </summary>
    public static CacheData Instance
    {
        get
        {

            if (_instance == null)
            {
                // No instance is created lazily here; reading Instance before InitCache always
                // throws this JsonException.
                throw (new JsonException("Cache is't init."));
            }

            return _instance;

        }
    }

    #endregion

    /// <summary>
    /// Set only by InitCache. Being static, it is shared across every CacheData object.
    /// </summary>
    private static CacheData _instance;

    /// <summary>
    /// Role data source used by ChatRobotList, so it must be assigned before that table is first
    /// read. initHeroNew does not use it and goes to the DataManager singleton instead.
    /// </summary>
    public DataManager Data
    {
        get { return _Data; }
        set { _Data = value; }
    }
    private DataManager _Data;
}
