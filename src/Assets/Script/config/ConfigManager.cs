/*
 * Defines plain data row types, each a set of public auto-properties with no validation, plus
 * three members that compute values from those properties. league_godness_info.skillDesc and
 * Skill_info.skillDesc both turn a description template into display text. They find the
 * placeholders "{1}" to "{5}" in desc, pick the matching entry from a ";"-separated list, put
 * run-time numbers in place of "$level" (and "$atk"), run the result through an Expression.Formula
 * and write the rounded integer back into the text. The two classes keep separate static Formula
 * objects: the first creates its own on demand, while the second needs its static property
 * assigned before use. role_levelup_exp.exp parses its string value into a long on every read.
 */
using UnityEngine;  
  using System.Collections;  
    
  using ICSharpCode.SharpZipLib.Zip;  
  using System;  

/// <summary>
/// Every property is a plain get/set slot; debuff and type are raw integers whose codes are listed
/// on them, and nothing in the class checks that an assigned value is one of those codes.
/// </summary>
public class ladder_card
{
    
    public int id { get; set; }
    public string name { get; set; }
    /// 1：加自己\2：增益减对手\3:加对手\4：减自己 
    public int debuff { get; set; }

    /// 1：卡牌增加自己\2：卡牌减少对手\3：卡牌妨碍对手\4：卡牌减益自己 
    public int type { get; set; }
    /// <summary>
    /// Kept as text, like the other string columns here, so any number or list packed inside is
    /// left for the reader of the row to parse.
    /// </summary>
    public string effect_value { get; set; }
    public string icon { get; set; }
    public string tips_des { get; set; }
    public string event_des { get; set; }
    public string desc { get; set; }
    public string point { get; set; }
}
/// <summary>
/// Rank and day limits come as separate start/end pairs, and the class does not check that a start
/// value is at or below its end value.
/// </summary>
public class ladder_rank_reward
{
    
    public int id { get; set; }
    public int ladder_rank { get; set; }
    public int start_rank { get; set; }
    public int end_rank { get; set; }
    public string res { get; set; }
    public int start_day { get; set; }
    public int end_day { get; set; }
}
/// <summary>
/// Only monster_id and cpi are numeric; the other references to effects, resources, icons and
/// models stay as strings.
/// </summary>
public class league_boss
{
    
    public int id { get; set; }
    public int monster_id { get; set; }
    public string add_effect { get; set; }
    public string floor_name { get; set; }
    public string give_res { get; set; }
    public string boss_icon { get; set; }
    public string model { get; set; }
    public string name { get; set; }
    public int cpi { get; set; }
}
public class league_donate
{
    
    public int id { get; set; }
    public string req { get; set; }
    public string res { get; set; }
    public int add_exp { get; set; }
}
public class league_gift
{
    
    public int level { get; set; }
    public string res { get; set; }
}
/// <summary>
/// Pairs a count with a requirement string; the same num/req shape is used by several other cost
/// rows below.
/// </summary>
public class league_gift_pay
{
    
    public int num { get; set; }
    public string req { get; set; }
}
/// <summary>
/// One row whose desc is a template; skillDesc fills it from the ";"-separated formulas for a given
/// level.
/// </summary>
public class league_godness_info
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int icon { get; set; }
    public int hero_type { get; set; }
    public string effect_base { get; set; }
    public string formulas { get; set; }
    public string desc { get; set; }
    /// <summary>
    /// Text produced by the last skillDesc call on this instance; it starts empty, so the first
    /// call always computes.
    /// </summary>
    private string _skillDesc = string.Empty;
    /// <summary>
    /// Shared by every instance and created on first use inside skillDesc. Its Statement is
    /// overwritten for each placeholder, so two skillDesc calls must not run at the same time.
    /// </summary>
    public static Expression.Formula fm;
    /// <summary>
    /// The level the cached text was built for; it starts at 0, but the cached text is then empty,
    /// so a first call with level 0 still computes.
    /// </summary>
    private int _lastLevel = 0;
    /// <summary>
    /// Example: with desc "Deal {1} damage, {2} times", formulas "10*$level;2" and level 3, the
    /// statements become "10*3" and "2". If the Formula yields 30 and 2, the method returns "Deal
    /// 30 damage, 2 times".
    /// </summary>
    public string skillDesc(int level)
    {
        // A cache hit needs both non-empty text and the same level. An empty desc therefore gives
        // "" and is recomputed on every call, and later changes to desc or formulas are not seen
        // until the level changes.
        if (!string.IsNullOrEmpty(_skillDesc) && _lastLevel == level)
        {
            return _skillDesc;
        }

        // Recorded before the work so that the next call with this level can reuse the text built
        // below.
        _lastLevel = level;
        if (fm == null)
        {
            fm = new Expression.Formula();
            // Failures are only logged; the method goes on and still reads fm.Result afterwards.
            fm.OnEvaluateFailed = delegate(string msg)
            {
                Debuger.Log("Evaluation Failed:" + msg);
            };
        }

        // Start from the template; each found placeholder is replaced in this copy in turn.
        _skillDesc = desc;

        // Maps each placeholder number to its literal text; for example, desc "Heal {2} and {1}"
        // gives entries 2→"{2}" and 1→"{1}". Enumeration order of a Hashtable is not fixed, so
        // replacements may happen in any order.
        System.Collections.Hashtable h = new System.Collections.Hashtable();
        // Only numbers 5 down to 1 are scanned, so "{6}" or higher stays as literal text. Each
        // number is visited once, so Add never meets a duplicate key.
        for (int i = 5; i > 0; i--)
        {
            string key = "{" + i + "}";
            if (_skillDesc.IndexOf(key, StringComparison.Ordinal) != -1)
            {
                h.Add(i, key);
            }
        }

        // Entry i-1 of this list backs placeholder "{i}", so formulas must hold at least as many
        // entries as the highest placeholder in desc, or p[pi - 1] is out of range.
        string[] p = StringUtil.Split(formulas, ";");

        foreach (System.Collections.DictionaryEntry d in h)
        {
            int pi = (int)d.Key;
            string pk = (string)d.Value;
            string pv = p[pi - 1];
            // "$level" becomes the decimal text of level, so "10*$level" at level 3 becomes
            // "10*3".
            pv = pv.Replace("$level", level + "");
            fm.Statement = pv;
            // A null from Evaluate counts as failure here; it is logged, and execution still falls
            // through to read the Result.
            if (fm.Evaluate() == null)
            {
                Debuger.Log(pv);
                Debuger.Log("Evaluation failed");
            }
            pv = fm.Result.AsString;
            // "NaN" becomes 0. Any other text is parsed as a double and then rounded by
            // Convert.ToInt32 to the nearest integer, with ties going to the even one: "30" gives
            // 30, "2.5" gives 2 and "3.5" gives 4. A value outside the int range throws
            // OverflowException.
            int res = pv == "NaN" ? 0 : Convert.ToInt32(Convert.ToDouble(pv));
            // Replace changes every occurrence, so a placeholder used twice in desc gets the same
            // number both times.
            _skillDesc = _skillDesc.Replace(pk, res.ToString());
        }
        return _skillDesc;
    }
}
/// <summary>
/// Pairs a level with an exp amount; nothing here enforces order or uniqueness across rows.
/// </summary>
public class league_godness_level
{
    
    public int level { get; set; }
    public int exp { get; set; }
}
public class league_info
{
    
    public int id { get; set; }
    public string name { get; set; }
    public string short_name { get; set; }
    public string res { get; set; }
    public string desc { get; set; }
}
public class league_level
{
    
    public int level { get; set; }
    public int exp { get; set; }
    public string name { get; set; }
}
/// <summary>
/// The key column position is text rather than a number, so lookups on it compare strings.
/// </summary>
public class league_position
{
    public string position { get; set; }
    public string name { get; set; }
    public int max { get; set; }
    public int can_modify { get; set; }
    public string reward { get; set; }
    public string desc { get; set; }
}
/// <summary>
/// Same num/req pair as the other pay rows, plus an integer bonus_rate.
/// </summary>
public class league_war_bonus_pay
{
    
    public int num { get; set; }
    public string req { get; set; }
    public int bonus_rate { get; set; }
}
public class league_war_cd_pay
{
    
    public int num { get; set; }
    public string req { get; set; }
}
/// <summary>
/// Four separate res columns (res, res_2, res_3, res_4) hold parallel text values; adding a fifth
/// would need a new property.
/// </summary>
public class league_war_city
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int old_faction { get; set; }
    public string route { get; set; }
    public int area { get; set; }
    public string res { get; set; }
    public string res_2 { get; set; }
    public string res_3 { get; set; }
    public string res_4 { get; set; }
    public int faction_bonus { get; set; }
    public string battle_bg { get; set; }
}
/// <summary>
/// Success and fail outcomes are mirrored column for column (type, desc, value), with rate_success
/// as an integer.
/// </summary>
public class league_war_event
{
    
    public int id { get; set; }
    public string desc { get; set; }
    public int type_success { get; set; }
    public string desc_success { get; set; }
    public string value_success { get; set; }
    public int type_fail { get; set; }
    public string desc_fail { get; set; }
    public string value_fail { get; set; }
    public int rate_success { get; set; }
}
public class league_war_glory
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int glory_num { get; set; }
    public string effect_value { get; set; }
    public string icon { get; set; }
}
/// <summary>
/// Unlike num, buy_num is a string, so it must be parsed before any arithmetic.
/// </summary>
public class league_war_life
{
    
    public int num { get; set; }
    public string req { get; set; }
    public string buy_num { get; set; }
}
public class league_war_list
{
    
    public int id { get; set; }
    public string open_period { get; set; }
    public string route { get; set; }
}
public class league_war_rank_reward
{
    
    public int id { get; set; }
    public int start_rank { get; set; }
    public int end_rank { get; set; }
    public string res { get; set; }
}
public class loading_tips
{
    
    public int id { get; set; }
    public string msg { get; set; }
}
/// <summary>
/// The three events are fixed properties event_1 to event_3 rather than a list, so code reading
/// them has to name each slot.
/// </summary>
public class main
{
    
    public int id { get; set; }
    public string site { get; set; }
    public int site_id { get; set; }
    public string area { get; set; }
    public int area_id { get; set; }
    public int level_limit { get; set; }
    public int cpi_limit { get; set; }
    public int hero_limit { get; set; }
    public string event_1 { get; set; }
    public string event_2 { get; set; }
    public string event_3 { get; set; }
    public int hero_exp_sec { get; set; }
    public int team_exp_sec { get; set; }
    public int coin_sec { get; set; }
    public int box_time { get; set; }
    public string box_item { get; set; }
    public int hunger_sec { get; set; }
    public string level_fit { get; set; }
    public string box_des { get; set; }
    public int map { get; set; }
    public string scene { get; set; }
    public string scene_show { get; set; }
    public string small_icon { get; set; }
    public string chat_show { get; set; }
    public string hero_show { get; set; }
    public string hero_desc { get; set; }
}
public class main_area
{
    
    public int id { get; set; }
    public string area { get; set; }
    public string des { get; set; }
}
public class main_event
{
    
    public int id { get; set; }
    public string name { get; set; }
    /// 1怪物，2商店，3宝箱，4奖励 
    public int type { get; set; }
    public int monster_team { get; set; }
    public string model { get; set; }
    public string event_des { get; set; }
    public string item { get; set; }
    public string complete_des { get; set; }
    public string award { get; set; }
    public string model_left { get; set; }
    public int hunger { get; set; }
    public int cpi { get; set; }
}
/// <summary>
/// type, buy_value and buy_money are strings here, while rank and buy_max are integers.
/// </summary>
public class mall
{
    
    public int id { get; set; }
    public int rank { get; set; }
    public string type { get; set; }
    public string name { get; set; }
    public string buy_value { get; set; }
    public string buy_money { get; set; }
    public int buy_max { get; set; }
    public string des { get; set; }
    public string sp_icon { get; set; }
}
/// <summary>
/// id and parent are strings, so menu entries link to their parent by text id rather than by
/// number.
/// </summary>
public class menus
{
    
    public string id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public string msg { get; set; }
    public string icon_id { get; set; }
    public int type { get; set; }
    public string spawn { get; set; }
    public string parent { get; set; }
    public int is_active { get; set; }
    public int from { get; set; }
    public int order { get; set; }
}
/// <summary>
/// The source and target columns are strings, and rate is an integer.
/// </summary>
public class merge_gem
{
    
    public string source { get; set; }
    public string target { get; set; }
    public int rate { get; set; }
    public string ensure_item { get; set; }
    public string ensure_gold { get; set; }
}
/// <summary>
/// Holds fixed combat stats as integers, and exactly two skill slots, skill_1 and skill_2, as
/// integer ids.
/// </summary>
public class monster_info
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int appraise { get; set; }
    public string model { get; set; }
    public int race { get; set; }
    public int weapon_type { get; set; }
    public int sex { get; set; }
    public int atk { get; set; }
    public int hp { get; set; }
    public int def { get; set; }
    public int crit { get; set; }
    public int tenacity { get; set; }
    public int hit { get; set; }
    public int dodge { get; set; }
    public int speed { get; set; }
    public int skill_1 { get; set; }
    public int skill_2 { get; set; }
    public string sound_attack { get; set; }
    public string sound_hurt { get; set; }
}
/// <summary>
/// monster and multi are text columns, so the members of a team and their multipliers are packed
/// into single strings.
/// </summary>
public class monster_team
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    public string model { get; set; }
    public int appraise { get; set; }
    public string monster { get; set; }
    public int cpi { get; set; }
    public string multi { get; set; }
}
public class new_equip_bonus
{
    
    public int id { get; set; }
    public int effect_base { get; set; }
    public int enhance { get; set; }
    public int bonus_rate { get; set; }
    public string color { get; set; }
}
/// <summary>
/// The three requirement slots req_1 to req_3 plus req_extra are separate string columns, bounded
/// by start_level and end_level.
/// </summary>
public class new_equip_compose
{
    
    public int id { get; set; }
    public string desc { get; set; }
    public int step { get; set; }
    public int type { get; set; }
    public int start_level { get; set; }
    public int end_level { get; set; }
    public string req_1 { get; set; }
    public string req_2 { get; set; }
    public string req_3 { get; set; }
    public string req_extra { get; set; }
    public string special_show { get; set; }
    public string luck_desc { get; set; }
}
/// <summary>
/// Output is split into three string slots, res_1 to res_3, keyed by enhance_level, type and
/// effect_base.
/// </summary>
public class new_equip_decompose
{
    
    public int id { get; set; }
    public string desc { get; set; }
    public int enhance_level { get; set; }
    public int type { get; set; }
    public int effect_base { get; set; }
    public string res_1 { get; set; }
    public string res_2 { get; set; }
    public string res_3 { get; set; }
}
public class new_equip_exchange
{
    
    public int id { get; set; }
    public string res { get; set; }
    public string desc { get; set; }
    public string req { get; set; }
    public int visible_level { get; set; }
}
public class new_equip_guide
{
    
    public int id { get; set; }
    public int step { get; set; }
    public int type { get; set; }
    public string guide_1 { get; set; }
    public string guide_2 { get; set; }
    public string guide_3 { get; set; }
    public string guide_extra { get; set; }
}
/// <summary>
/// price and ios_id are strings, while the gold amounts are integers.
/// </summary>
public class pay_info
{
    
    public int id { get; set; }
    public string ios_id { get; set; }
    public int type { get; set; }
    public string name { get; set; }
    public int position { get; set; }
    public int days { get; set; }
    public int gold_now { get; set; }
    public int gold_day { get; set; }
    public string price { get; set; }
    public int gold_extra { get; set; }
    public string icon { get; set; }
}
/// <summary>
/// prev_quest_id links each quest to another row by its integer id.
/// </summary>
public class quest_info
{
    
    public int id { get; set; }
    public int prev_quest_id { get; set; }
    public int achievement_key { get; set; }
    public int show_id { get; set; }
    public int level_min { get; set; }
    public int type { get; set; }
    public string title { get; set; }
    public string desc { get; set; }
    public string res { get; set; }
    public int achievement_id { get; set; }
    public string guide_menu { get; set; }
}
public class red_packet
{
    
    public int id { get; set; }
    public string name { get; set; }
    public string res { get; set; }
}
public class release_logs
{
    
    public int id { get; set; }
    public string release_time { get; set; }
    public int svn { get; set; }
    public string contents { get; set; }
    public string version { get; set; }
    public string res { get; set; }
}
/// <summary>
/// value holds the amount as text; exp converts it on demand.
/// </summary>
public class role_levelup_exp
{
    public string desc { get; set; }

    /// 人物等级    
    public int level { get; set; }

    /// 升级所需经验 
    public string value { get; set; }

    /// <summary>
    /// Parsed with Convert.ToInt64 on every read and never cached. For example, value "1200" gives
    /// 1200. A null value gives 0, while empty or non-numeric text throws FormatException. A long
    /// leaves room for values that do not fit in an int.
    /// </summary>
    public long exp
    {
        get
        {
            return Convert.ToInt64(this.value);
        }
    }
}
public class scout_buy_place
{
    
    public int num { get; set; }
    public string req { get; set; }
}
/// <summary>
/// The normal and pro columns come in matching pairs: rates, floors, luck and descriptions.
/// </summary>
public class scout_info
{
    
    public int scout_level { get; set; }

    /// 名称 
    public string name { get; set; }

    /// 解锁等级 
    public int unlock_level { get; set; }

    /// 评级概率 
    public string appraise_all { get; set; }

    /// 普招概率 
    public string appraise_normal { get; set; }

    /// 精招概率 
    public string appraise_pro { get; set; }

    /// 普招下限 
    public int appraise_floor_normal { get; set; }

    /// 普招加幸运 
    public int add_luck_normal { get; set; }

    /// 精招下限 
    public int appraise_floor_pro { get; set; }

    /// 精招加幸运 
    public int add_luck_pro { get; set; }

    /// 普招描述 
    public string desc_normal { get; set; }

    /// 精招描述 
    public string desc_pro { get; set; }
}
public class scout_refresh_pay
{
    
    public int num { get; set; }
    public string req { get; set; }
}
public class setting_info
{
    
    public string name { get; set; }
    public string value { get; set; }
}
/// <summary>
/// Like league_godness_info, it fills placeholders in desc, but draws from effect_value and
/// effect_value_ex and also substitutes "$atk".
/// </summary>
public class Skill_info
{
    /// <summary>
    /// Scratch text rebuilt on every skillDesc call; unlike league_godness_info, nothing is reused
    /// between calls.
    /// </summary>
    private string _skillDesc = string.Empty;
    
    public int id { get; set; }
    public string name { get; set; }
    public int appraise { get; set; }
    public string icon { get; set; }
    
    /// 技能特效 
    public string effect_icon { get; set; }
    public string effect_value { get; set; }
    public string effect_value_ex { get; set; }
    public string hero_req { get; set; }
    public string desc { get; set; }
    public string movie { get; set; }
    public string start_movie { get; set; }
    public string effect_icon_small { get; set; }

    /// <summary>
    /// Example: the merged entry "dmg:$atk*2" with atk 100 becomes "100*2"; if the Formula yields
    /// 200, "{1}" in desc becomes "200". The level parameter is used the same way through "$level".
    /// </summary>
    public string skillDesc(int level, int atk)
    {
        // Always restarts from desc, so the result depends only on desc, both effect strings,
        // level and atk.
        _skillDesc = desc;

        // Collects placeholders "{5}" down to "{1}" found in desc; higher numbers stay as literal
        // text.
        System.Collections.Hashtable h = new System.Collections.Hashtable();
        for (int i = 5; i > 0; i--)
        {
            string key = "{" + i + "}";
            if (_skillDesc.IndexOf(key, StringComparison.Ordinal) != -1)
            {
                h.Add(i, key);
            }
        }

        string[] p = StringUtil.Split(effect_value, ";");
        string[] ex = StringUtil.Split(effect_value_ex, ";");
        // Placeholder "{i}" reads entry i-1 of this merged array.
        string[] tmp = ArrayUtils.MergerArray(p, ex);

        foreach (System.Collections.DictionaryEntry d in h)
        {
            int pi = (int)d.Key;
            string pk = (string)d.Value;

            // Pads with "0" entries until the array is long enough for this placeholder, so a
            // short list never goes out of range.
            while (tmp.Length < pi)
            {
                tmp = ArrayUtils.MergerArray(tmp, new string[] { "0" });
            }

            // Each entry is expected as "name:expression", and only the second piece is evaluated.
            string[] kv = StringUtil.Split(tmp[pi - 1], ":");

            // Stays "0" when the entry has no colon, which includes the padding entries above;
            // such a placeholder then shows 0.
            string val = "0";
            if (kv.Length > 1)
            {
                val = kv[1];
                val = val.Replace("$level", level + "");
                val = val.Replace("$atk", atk + "");
            }
            else
            {
                // Only logged; the placeholder still gets replaced, using the default "0".
                Debuger.Log("skill_info有错 id->" + this.id);
            }
            
            // Uses the static fm property of this class, which this class never assigns, so it
            // must already hold a Formula here or this line throws NullReferenceException.
            fm.Statement = val;
            if (fm.Evaluate() == null)
            {
                Debuger.Log(val);
                Debuger.Log("Evaluation failed");
            }
            val = fm.Result.AsString;
            // Same conversion as league_godness_info: "NaN" becomes 0, and other text is rounded
            // to the nearest int with ties going to even, for example "2.5" gives 2.
            int res = val == "NaN" ? 0 : Convert.ToInt32(Convert.ToDouble(val));
            _skillDesc = _skillDesc.Replace(pk, res.ToString());
        }
        return _skillDesc;
    }

    /// <summary>
    /// A static property separate from league_godness_info.fm, so setting one does not set the
    /// other.
    /// </summary>
    public static Expression.Formula fm
    {
        get;
        set;
    }
}
public class so_many_gold
{
    
    public int id { get; set; }
    public int day { get; set; }
    public string normal_reward { get; set; }
    public string super_reward { get; set; }
}
/// <summary>
/// The single and ten-pull requirements and the three luck tiers are stored as separate string
/// columns.
/// </summary>
public class summon_info
{
    
    public int id { get; set; }
    public int type { get; set; }
    public string req_1 { get; set; }
    public string req_10 { get; set; }
    public string luck_1 { get; set; }
    public string luck_2 { get; set; }
    public string luck_3 { get; set; }
    public int ensure_appraise { get; set; }
    public int free_num { get; set; }
    public int free_hour { get; set; }
    public string res { get; set; }
}
public class treasure_formation
{
    
    public int id { get; set; }
    public string name { get; set; }
    public string source_list { get; set; }
    public int hero_appraise { get; set; }
    public int req_wake_level { get; set; }
    public int hero_id { get; set; }
    public string effect { get; set; }
    public int equip_unlock { get; set; }
    public string color { get; set; }
}
/// <summary>
/// id is a string here, unlike most rows, so lookups by id compare text.
/// </summary>
public class treasure_info
{
    
    public string id { get; set; }
    public string name { get; set; }
    public int icon { get; set; }
    public string drop_stage { get; set; }
    public string next_drop_stage { get; set; }
    public string desc { get; set; }
}
public class union_donate
{
    
    public int id { get; set; }
    public string req { get; set; }
    public string res { get; set; }
    public int add_exp { get; set; }
}
/// <summary>
/// The limits per level are integers; nothing here checks that next_exp grows from one level to the
/// next.
/// </summary>
public class union_level
{
    
    /// 等级 
    public int level { get; set; }

    /// 升级所需经验 
    public int next_exp { get; set; }

    /// 工会可占领地皮上限 
    public int land_max { get; set; }

    /// 工会人数上限
    public int member_max { get; set; }
}
/// <summary>
/// The permission columns are integers rather than bools, so readers compare them as numbers.
/// </summary>
public class union_position
{
    
    /// 1-5 
    public int position_id { get; set; }

    /// 名称 
    public string name { get; set; }

    /// 可否通过申请 
    public int if_can_pass { get; set; }

    /// 可否邀请加入 
    public int if_can_invite { get; set; }

    /// 可否开除 
    public int if_can_expel { get; set; }

    /// 可否给予职位 
    public int if_can_promote { get; set; }

    /// 可否修改公会资料 
    public int if_can_change_info { get; set; }

    /// 描述 
    public string desc { get; set; }
}
public class union_tournament_reward
{
    
    public int id { get; set; }
    public string name { get; set; }
    public string res { get; set; }
}
/// <summary>
/// weight is an integer column next to the add_self, add_target and effect_value integers; the four
/// desc slots are separate strings.
/// </summary>
public class union_war_card
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int weight { get; set; }
    public int category { get; set; }
    public int type { get; set; }
    public int add_self { get; set; }
    public int add_target { get; set; }
    public int effect_value { get; set; }
    public string desc_1 { get; set; }
    public string desc_2 { get; set; }
    public string desc_3 { get; set; }
    public string desc_4 { get; set; }
}
public class union_war_land
{
    
    public int id { get; set; }
    public string name { get; set; }
    public int star { get; set; }
    public int appraise { get; set; }
    public string gem_construct { get; set; }
}
/// <summary>
/// Each reward carries both a res and a res_cross string for the same land and day range.
/// </summary>
public class union_war_land_reward
{
    
    public int id { get; set; }
    public int land_id { get; set; }
    public int start_day { get; set; }
    public int end_day { get; set; }
    public string res { get; set; }
    public string res_cross { get; set; }
}
public class union_war_rank_reward
{
    
    public int id { get; set; }
    public int start_day { get; set; }
    public int end_day { get; set; }
    public int start_rank { get; set; }
    public int end_rank { get; set; }
    public string res { get; set; }
    public string res_cross { get; set; }
}
/// <summary>
/// Each entry has its own weight and a start_day/end_day window; merge_req is an integer.
/// </summary>
public class union_war_shop
{
    
    public int id { get; set; }
    public string res { get; set; }
    public string req { get; set; }
    public int weight { get; set; }
    public int start_day { get; set; }
    public int end_day { get; set; }
    public int merge_req { get; set; }
}
public class union_war_shop_refresh
{
    
    public int num { get; set; }
    public string req { get; set; }
}
/// <summary>
/// Each per-feature limit is its own integer column, so adding a feature means adding a property.
/// </summary>
public class vip
{
    
    public int level { get; set; }
    public string special_offer { get; set; }
    public int dungeon_auto { get; set; }
    public int dungeon_fast { get; set; }
    public int scout_refresh_max { get; set; }
    public int equip_exchange_max { get; set; }
    public int equip_exchange_auto { get; set; }
    public int friendship_expire { get; set; }
    public int league_war_auto { get; set; }
    public int league_war_life { get; set; }
    public int bag_item_auto { get; set; }
    public int goblin_shop_refresh_max { get; set; }
    public int fighting_speed_4 { get; set; }
    public int fb_searching_refresh_max { get; set; }
    public int vip_num { get; set; }
    public string desc { get; set; }
}
/// <summary>
/// req_id and effect_base are strings here, while weapon_type is an integer.
/// </summary>
public class weapon_type_bonus
{
    
    public int id { get; set; }
    public int weapon_type { get; set; }
    public string req_id { get; set; }
    public string effect_base { get; set; }
}
public class weapon_type_change
{
    
    public int id { get; set; }
    public int type { get; set; }
    public string name { get; set; }
    public int position { get; set; }
    public int condition { get; set; }
    public string hero_id { get; set; }
    public string icon { get; set; }
    public string desc_1 { get; set; }
    public string desc_2 { get; set; }
    public string desc_3 { get; set; }
    public string model { get; set; }
}
public class weapon_type_info
{
    
    public int id { get; set; }
    public string representative { get; set; }
    public string position { get; set; }
    public string specialty { get; set; }
    public string des { get; set; }
    public string chat { get; set; }
    public string intro { get; set; }
}
/// <summary>
/// multi_percent is stored as a whole-number integer next to req_num.
/// </summary>
public class weapon_type_level
{
    
    public int level { get; set; }
    public int req_num { get; set; }
    public int multi_percent { get; set; }
}
/// <summary>
/// The center_, wall_ and common_ groups of columns sit side by side in one row type; many numeric
/// settings, durability among them, are kept as strings.
/// </summary>
public class wow_alliance_building_info
{
    
    public int id { get; set; }
    
    /// 名称 
    public string name { get; set; }
    
    /// 1中心建筑\2防御工事\3下级建筑 
    public int type { get; set; }
    
    /// 建筑出产部队等级 
    public int level { get; set; }
    
    /// 下级建筑级别需求，效果 
    public string effect { get; set; }
    
    /// 固定产出 
    public string center_output { get; set; }
    
    /// 0-3600，输刷新时间，</br>4000-8000 区段不受损，</br>8000一次性加4%，然后不受损 
    public string center_durable { get; set; }
    
    /// 配置怪物组ID，区域</br>一层4010077</br>二层4020077</br>四层4040077 
    public string center_team_id_area { get; set; }
    
    /// 怪物组数量 
    public int center_team_num { get; set; }
    
    /// 配置雇佣兵等级 
    public int center_team_level { get; set; }
    
    /// 生成组中每组的个数 
    public int center_hero_per_num { get; set; }
    
    /// 血量 
    public string wall_durable { get; set; }
    
    /// 防御奖励 
    public string wall_reward { get; set; }
    
    /// 配置怪物组ID，区域 
    public string wall_team_id_area { get; set; }
    
    /// 怪物组数量 
    public int wall_team_num { get; set; }
    
    /// 配置雇佣兵等级 
    public int wall_team_level { get; set; }
    
    /// 生成组中每组的个数 
    public int wall_hero_per_num { get; set; }
    
    /// 部队数量珍珠奖励 
    public string first_corps_reward { get; set; }
    
    /// 第一层杀怪排名奖励 
    public string first_rank_reward { get; set; }
    
    /// 第二层突破排名 
    public string first_break_rank_reward { get; set; }
    
    /// 第二层输出技能排名奖励 
    public string first_skill_rank_reward { get; set; }
    
    /// position 1-3  中小大 
    public string position { get; set; }
    
    /// 1普通包，2精英包 
    public int common_team_id { get; set; }
    
    /// 配置每层生成怪的个数 
    public int common_hero_per_num { get; set; }
    
    /// 配置雇佣兵等级 
    public int common_team_level { get; set; }
    
    /// 图标 
    public string icon { get; set; }
    
    /// 1横2竖 
    public int horizontal { get; set; }
}
public class wow_alliance_level
{
    
    public int level { get; set; }
    public int next_exp { get; set; }
    public int member_max { get; set; }
    public int plus { get; set; }
}
public class wow_alliance_power
{
    
    public int id { get; set; }
    public int application { get; set; }
    public int eliminate { get; set; }
    public int announcement { get; set; }
    public int alliance_email { get; set; }
    public string name { get; set; }
}
public class wow_buy_resource
{
    
    public int id { get; set; }
    public int type { get; set; }
    public string res { get; set; }
    public string req { get; set; }
}
/// <summary>
/// duke_city is a single integer, while marquis_city and barrier are strings.
/// </summary>
public class wow_city_area
{
    
    public int id { get; set; }
    public int duke_city { get; set; }
    public string marquis_city { get; set; }
    public string barrier { get; set; }
}
public class wow_city_map
{
    
    /// 地图ID 
    public int id { get; set; }

    /// 名称 
    public string name { get; set; }

    /// 区域块ID 
    public string area { get; set; }

    /// 首都城ID 
    public int capital_id { get; set; }

    /// 属性加兵力描述 
    public string des { get; set; }

    /// 出生等级 
    public int born { get; set; }

    /// 接壤关卡 
    public string barrier { get; set; }
}
public class wow_city_science
{
    
    /// 科技ID 
    public int id { get; set; }

    /// 科技名称 
    public string name { get; set; }

    /// 开启条件 
    public string open_condition { get; set; }

    /// 科技属性类型描述 
    public string des { get; set; }

    /// 升级满级状态描述 
    public string max_des { get; set; }

    /// 开启等级 
    public int start_level { get; set; }

    /// 科技等级上限 
    public int level_max { get; set; }
}
/// <summary>
/// Up to three attribute slots are stored as separate type_id/type_value pairs rather than a list.
/// </summary>
public class wow_city_science_level
{
    
    /// 唯一标识 
    public int id { get; set; }

    /// 科技ID 
    public int science_id { get; set; }

    /// 科技等级 
    public int level { get; set; }

    /// 科技属性类型 
    public int type_id_1 { get; set; }

    /// 科技类型值 
    public string type_value_1 { get; set; }

    /// 科技属性类型2 
    public int type_id_2 { get; set; }

    /// 科技类型值2 
    public string type_value_2 { get; set; }

    /// 科技属性类型3 
    public int type_id_3 { get; set; }

    /// 科技类型值3 
    public string type_value_3 { get; set; }

    /// 升级消耗 
    public string cost { get; set; }

    /// 升级时间 
    public int cd { get; set; }
}
public class wow_daily_reward
{
    
    public int id { get; set; }
    public string res { get; set; }
}
public class wow_fortress_level
{
    
    /// 等级 
    public int level { get; set; }

    /// 消耗 
    public string cost { get; set; }

    /// 友方最大外出数量 
    public int value1 { get; set; }

    /// 防卫数量 
    public int value2 { get; set; }

    /// 时间 
    public int cd { get; set; }
}
/// <summary>
/// Both the id and landform_id are strings.
/// </summary>
public class wow_map
{
    
    public string id { get; set; }
    public string landform_id { get; set; }
}
/// <summary>
/// The output range is given by two integers, res_min and res_max; nothing here checks that the
/// minimum is at or below the maximum.
/// </summary>
public class wow_mine_info
{
    
    /// 矿编号 
    public int id { get; set; }

    /// 名称 
    public string name { get; set; }

    /// 等级 
    public int level { get; set; }

    /// 生效开始时间 
    public int start_day { get; set; }

    /// 生效关闭时间 
    public int end_day { get; set; }

    /// 权重 
    public int weight { get; set; }

    /// 类型 
    public string type { get; set; }

    /// 最小产量 
    public int res_min { get; set; }

    /// 最大产量 
    public int res_max { get; set; }

    /// 产出1 
    public string drop_1 { get; set; }

    /// 产出2 
    public string drop_2 { get; set; }

    /// 矿的速度 
    public int res_speed { get; set; }

    /// 怪物ID 
    public int npc_team_id { get; set; }

    /// 种族部队出现几率 
    public int troop_level { get; set; }

    /// 队伍中怪数量和比例 
    public string troop_multi { get; set; }
}
