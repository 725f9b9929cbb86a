/*
 * Holds the client-side state of the rune and workshop features, built from server JSON messages:
 * the workshop slots, the player's rune list, and a table of which rune id sits in which slot of
 * each hero. The Init methods rebuild the lists from full messages, and the Refresh, Update and
 * Delete methods patch them from single-item messages. CheckRuneTipList recomputes, per hero in
 * the fight list, the empty slots that some unequipped rune could fill; it returns early with an
 * empty result until the hero list and both rune collections exist, so it should run after
 * InitRuneList and InitHeroRuneList.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Cached rune-info rows are looked up by sysid, and evolution rows by upgrade level, through the
/// shared Cache.
/// </summary>
public class WorldWarRuneData : BaseData {

    public class WorkShopMsg{
        public int max {get;set;}
        public JsonData list {get;set;}
    }
    public class WorkShopInfo{
        public int slot {get;set;}
        public int expire {get;set;}
        public int done {get;set;}
        public int type {get;set;}
    }
    public WorkShopMsg workShopMsg;
    /// <summary>
    /// Holds WorkShopInfo entries in message order; rebuilt by InitWorkShop.
    /// </summary>
    public ArrayList workShopList {get;set;}

    public class RuneMsg{
        public JsonData list {get;set;}
    }
    public class RuneInfo{
        public int id {get;set;}
        public int sysid {get;set;}
        public int upgrade {get;set;}
        public int enchant {get;set;}
        public int heroid {get;set;}
        public JsonData pro_ex {get;set;}
        public bool devSelect {get;set;}
        public bool decSelect {get;set;}
        /// <summary>
        /// Looks up the static row for this rune's sysid; the casts and lookups assume that row
        /// exists.
        /// </summary>
        public wow_rune_info _info {
            get{
                return (wow_rune_info)Cache.WowRuneInfoList[sysid];
            }
        }
        public int cpi{
            get{
                return _info.cpi;
            }
        }
        public int shape{
            get{
                return _info.shape;
            }
        }
        public int ccr{get;set;}
        /// <summary>
        /// Returns 1 when enough spare copies exist for the next upgrade, else 0. Spare copies are
        /// other unequipped runes with the same sysid. For example, with upgrade 2 and at least 3
        /// evolution rows, the limit is material_num of row 3, and with 3 spares the result is 1.
        /// Level 0 reads row 1, and once upgrade reaches the row count the result is forced to 0,
        /// since 0 is never at least 1.
        /// </summary>
        public int canUpgrade{
            get{
                int count = Data.worldwarrune.GetRuneCanUseCount(sysid,id);
                int limit = 0;
                int result = 1;
                int max = Cache.WowRuneEvolutionList.Count;
                if(upgrade == 0){
                    wow_rune_evolution ev = (wow_rune_evolution)Cache.WowRuneEvolutionList[1];
                    limit = ev.material_num;
                }else if(upgrade < max){
                    wow_rune_evolution ev = (wow_rune_evolution)Cache.WowRuneEvolutionList[upgrade+1];
                    limit = ev.material_num;
                }else{
                    count = 0;
                    limit = 1;
                }
                result = count>=limit?1:0;
                return result;
            }
        }

    }
    public class RunePro{
        public string prop {get;set;}
        public int value {get;set;}
        public int quality {get;set;}
    }
    public RuneMsg runemsg;
    public ArrayList runeList{get;set;} = new ArrayList();
    /// <summary>
    /// Only declared here; no method in this class fills or reads it.
    /// </summary>
    public ArrayList heroRuneList;
    public class HeroRuneMsg{
        public JsonData list {get;set;}
    }
    public class HeroRuneInfo{
        public JsonData slot {get;set;}
    }
    public HeroRuneMsg heroRuneMsg;
    /// <summary>
    /// Maps an int hero id to that hero's "slot" JsonData object, whose keys are slot numbers as
    /// strings and whose values are rune ids.
    /// </summary>
    public Hashtable heroRuneHash;
    /// <summary>
    /// Describes one equip change. Type 2 clears heroid's slot pos. Any other type puts rune id
    /// into heroid's slot pos and writes oldid back to oldheroid's slot oldpos, or clears that slot
    /// when oldid is 0.
    /// </summary>
    public class SetRuneInfo{
        public int type {get;set;}
        public int heroid {get;set;}
        public int pos {get;set;}
        public int id {get;set;}
        public int oldheroid {get;set;}
        public int oldpos {get;set;}
        public int oldid {get;set;}
    }
    public SetRuneInfo setRuneInfo;

    public void InitWorkShop(JsonData msg){
        workShopList = new ArrayList();
        workShopMsg = json2info<WorkShopMsg>(msg);
        // A message without a list leaves workShopList empty rather than null.
        if(workShopMsg.list != null)
        for (int i = 0; i < workShopMsg.list.Count; i++) {
            WorkShopInfo info = json2info<WorkShopInfo>(workShopMsg.list[i]);
            workShopList.Add(info);
        }
    }

    public void InitRuneList(JsonData msg){
        runeList = new ArrayList();
        runemsg = json2info<RuneMsg>(msg);
        if(runemsg.list != null)
        for (int i = 0; i < runemsg.list.Count; i++) {
            RuneInfo info = json2info<RuneInfo>(runemsg.list[i]);
            runeList.Add(info);
        }
    }

    public void InitHeroRuneList(JsonData msg){
        heroRuneHash = new Hashtable();
        heroRuneMsg = json2info<HeroRuneMsg>(msg);
        if(heroRuneMsg.list != null){
            // The list is a JSON object keyed by hero id strings; each key is converted to int, so
            // later lookups must use int hero ids.
            IDictionary hashdata = heroRuneMsg.list;
            IDictionaryEnumerator hasherator = hashdata.GetEnumerator();
            while(hasherator.MoveNext()){
                int key = Convert.ToInt32(hasherator.Key.ToString());
                JsonData val = ((JsonData)hasherator.Value)["slot"];
                heroRuneHash.Add(key,val);
            }
        }
    }

    public RuneInfo GetRuneInfoById(int id){
        RuneInfo runeinfo = null;
        if(runeList == null){
            return null;
        }
        // Linear search that returns the first match, or null if no rune has that id.
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info.id == id ){
                runeinfo = info;
                break;
            }
        }
        return runeinfo;
    }

    /// <summary>
    /// Turns a JSON object keyed by numeric strings into int keys mapped to RunePro entries; a key
    /// that is not numeric makes Convert.ToInt32 throw.
    /// </summary>
    public Hashtable GetRuneProHash(JsonData msg){
        Hashtable hash = new Hashtable();
        IDictionary hashdata = msg;
        IDictionaryEnumerator hasherator = hashdata.GetEnumerator();
        while(hasherator.MoveNext()){
            int key = Convert.ToInt32(hasherator.Key.ToString());
            RunePro pro = json2info<RunePro>((JsonData)hasherator.Value);
            hash.Add(key,pro);
        }
        return hash;
    }

    /// <summary>
    /// Replaces a rune in place, keeping its position: the new object is inserted before the old
    /// one, and the old one is then removed by reference. An id not in the list is ignored, and
    /// tips are not recomputed here.
    /// </summary>
    public void RefreshRuneList(JsonData msg) {
        if(runeList == null){
            return;
        }
        RuneInfo updateRune = json2info<RuneInfo>(msg);

        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info.id == updateRune.id){
                runeList.Insert(i,updateRune);
                runeList.Remove(info);
                break;
            }
        }
    }
    
    public void DeleteRuneById(int id) {
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info.id == id){
                runeList.Remove(info);
                break;
            }
        }

        CheckRuneTipList();
    }

    /// <summary>
    /// Unlike RefreshRuneList, an unknown id is appended, so this serves both for new runes and for
    /// changed ones; tips are recomputed afterwards.
    /// </summary>
    public void UpdateRuneList(int id, JsonData msg) {
        RuneInfo tmp = json2info<RuneInfo>(msg);
        bool isIn = false;
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info != null && info.id == id ){
                isIn = true;
                runeList[i] = tmp;
                break;
            }
        }
        if(!isIn){
            runeList.Add(tmp);
        }

        CheckRuneTipList();
    }
    public void RefreshHeroRuneHash(JsonData msg) {
        SetRuneInfo data = json2info<SetRuneInfo>(msg);
        if(heroRuneHash == null){
            return;
        }
        // Type 2 only removes the entry at pos for the matching hero; the hero's entry stays in
        // the table, even if it becomes empty.
        if (data.type == 2)
        {
            IDictionaryEnumerator heroRuneHash_itor = heroRuneHash.GetEnumerator();
            while(heroRuneHash_itor.MoveNext()){
                if (Convert.ToInt32(heroRuneHash_itor.Key.ToString()) == data.heroid)
                {
                    JsonData val = (JsonData)heroRuneHash_itor.Value;
                    IDictionary regulars = val;
                    IDictionaryEnumerator regularList_itor = regulars.GetEnumerator();
                    if(regulars.Contains(data.pos.ToString()))
                    regulars.Remove(data.pos.ToString());
                }
            }
        } 
        else
        {
            IDictionaryEnumerator heroRuneHash_itor = heroRuneHash.GetEnumerator();
            bool heroIn = false;
            // When oldheroid is 0 the rune came from no hero, so the old-side update counts as
            // done from the start.
            bool regularIn = data.oldheroid==0;
            while(heroRuneHash_itor.MoveNext()){
                // Old-hero side: restore oldid into oldpos, or clear oldpos when oldid is 0.
                if (Convert.ToInt32(heroRuneHash_itor.Key.ToString()) == data.oldheroid){
                    regularIn = true;
                    JsonData val = (JsonData)heroRuneHash_itor.Value;
                    IDictionary regulars = val;
                    IDictionaryEnumerator regularList_itor = regulars.GetEnumerator();
                    if(regulars.Contains(data.pos.ToString()))
                    {
                        if(data.oldid != 0)
                            regulars[data.oldpos.ToString()] = data.oldid;
                        else
                            regulars.Remove(data.oldpos.ToString());
                    }else{
                        if(data.oldid != 0)
                        regulars.Add(data.oldpos.ToString(),data.oldid);
                    }
                }
                if(heroIn && regularIn){
                    break;
                }
                // If the target hero has no entry yet, the loop treats the new side as done and
                // leaves it to the block after the loop.
                if(!heroRuneHash.Contains(data.heroid)){
                    heroIn = true;
                }else{
                    if(heroIn && regularIn) 
                        break;
                    // Target-hero side: write the rune id into slot pos, overwriting whatever was
                    // there.
                    if (Convert.ToInt32(heroRuneHash_itor.Key.ToString()) == data.heroid) {
                        heroIn = true;
                        JsonData val = (JsonData)heroRuneHash_itor.Value;
                        IDictionary regulars = val;
                        IDictionaryEnumerator regularList_itor = regulars.GetEnumerator();
                        if(regulars.Contains(data.pos.ToString()))
                        {
                            regulars[data.pos.ToString()] = data.id;
                        }else{
                            regulars.Add(data.pos.ToString(),data.id);
                        }
                    }
                    if(heroIn && regularIn){
                            break;
                    }
                }
            }
            // Creates the entry for a hero seen for the first time, holding only the new slot.
            if(!heroRuneHash.Contains(data.heroid)){
                int key = Convert.ToInt32(data.heroid.ToString());
                JsonData val = new JsonData();
                val[data.pos.ToString()] = data.id;
                heroRuneHash.Add(key,val);
            }
        }
    }


    /// <summary>
    /// Returns the vertical icon offset for rune shapes 1 to 4; any other shape gets no offset.
    /// </summary>
    public Vector3 GetIconLocalPos(int shape){
        switch (shape) {
            case 1:
                return new Vector3 (0f, -1f, 0f);
            case 2:
                return new Vector3(0f, -11f, 0f);
            case 3:
                return new Vector3(0f, -1f, 0f);
            case 4:
                return new Vector3(0f, 3f, 0f);
            default:
                return Vector3.zero;
        }
    }

    /// <summary>
    /// Counts runes of the given sysid that no hero has equipped (heroid 0), leaving out the rune
    /// with the given id so a rune is not counted as material for itself.
    /// </summary>
    public int GetRuneCanUseCount(int sysid,int id) {
        int result = 0;
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info.sysid == sysid && info.heroid == 0 && info.id != id){
                result ++;
            }
        }
        return result;
    }

    /// <summary>
    /// Maps a hero pid to the slot numbers 1 to 4 that are empty for that hero and could take a
    /// spare rune; heroes with no such slot are left out.
    /// </summary>
    public Dictionary<int,ArrayList> runeTipList;
    public void CheckRuneTipList() {
        runeTipList = new Dictionary<int, ArrayList>();
        if(Data.hero.fightList == null){
            return;
        }
        if(heroRuneHash == null){
            return;
        }
        if(runeList == null){
            return;
        }
        foreach(DictionaryEntry entry in Data.hero.fightList){
            HeroInfo hero = (HeroInfo)entry.Value;
            if(!heroRuneHash.Contains(hero.pid)){
                ArrayList runelist = new ArrayList();
                // Slot numbers are matched against rune shape, so slot i can only take a rune
                // whose shape is i.
                for (int i = 1; i < 5; i++) {
                    if(GetCanEquip(i)){
                        runelist.Add(i);
                    }
                }
                if(runelist.Count != 0)
                    runeTipList.Add(hero.pid,runelist);
            }else{
                // The value stored here is assumed to be a JSON object, because it is cast to
                // IDictionary to test which slot keys are filled.
                JsonData regulars = (JsonData)Data.worldwarrune.heroRuneHash[hero.pid];
                ArrayList runelist = new ArrayList();
                for (int i = 1; i < 5; i++) {
                    if(!((IDictionary)regulars).Contains(i.ToString()) && GetCanEquip(i)){
                        runelist.Add(i);
                    }
                }
                if(runelist.Count != 0)
                    runeTipList.Add(hero.pid,runelist);
            }
        }
    }

    /// <summary>
    /// True if some unequipped rune has this shape.
    /// </summary>
    private bool GetCanEquip(int slot) {
        bool result = false;
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo info = (RuneInfo)runeList[i];
            if(info._info.shape == slot && info.heroid == 0){
                result = true;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// True if any rune in the list, equipped or not, has the same shape and a strictly higher cpi;
    /// the rune passed in never matches itself.
    /// </summary>
    private bool GetCanEquip(RuneInfo info) {
        bool result = false;
        for (int i = 0; i < runeList.Count; i++) {
            RuneInfo tmp = (RuneInfo)runeList[i];
            if(tmp._info.shape == info._info.shape && tmp._info.cpi > info._info.cpi){
                result = true;
                break;
            }
        }
        return result;
    }
}
