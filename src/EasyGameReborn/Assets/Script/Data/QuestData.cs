/*
 * Keeps the player's quests keyed by id, with a count of those in state 1. init fills questList
 * from a JSON object keyed by quest id. updateQuest swaps a quest for its successor and refreshes
 * the count, and each count is passed to update.
 */
using UnityEngine;
using System;
using System.Collections;
using LitJson;

public class QuestData : BaseData 
{
	public Hashtable questList;
	public LitJson.JsonData list{ set;get;}
	public int doneCount{set;get;}
	
	
	public void init() {
        questList = new Hashtable();
        IDictionary questDic = list;
        foreach(DictionaryEntry de in questDic) {
            QuestInfo info = this.json2info<QuestInfo>((LitJson.JsonData)de.Value);
            info.id = Convert.ToInt32(de.Key.ToString());
            if(info.id != 0) {
                questList.Add(info.id, info);
            }
			
        }
        update("doneCount", getDoneCount());
    }
	
    public QuestInfo updateQuest(LitJson.JsonData msg) {
        QuestInfo info = this.json2info<QuestInfo>(msg);
        // The quest is removed under its old id and stored again under nextid; setting id also
        // reloads its config.
        questList.Remove(info.id);
        info.id = info.nextid;
        if(info.id != 0) {
            questList[info.id] = info;
            // For example, doneCount 2 with an incoming quest in state 1 becomes 3 without a
            // rescan.
            if(info.state==1){
                update("doneCount", ++doneCount);
            }else{
                update("doneCount", getDoneCount());
            }
        } else {
            doneCount = getDoneCount();
            update("doneCount", doneCount);
        }
        return info;
    }
	
    private int getDoneCount() {
        int count = 0;
        foreach(DictionaryEntry de in questList) {
            QuestInfo quest = (QuestInfo)de.Value;
            if(quest.state == 1) {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Returns the first quest in state 1 in Hashtable order, which is not fixed.
    /// </summary>
    public QuestInfo getDoneQuest() {
        foreach(DictionaryEntry de in questList) {
            QuestInfo quest = (QuestInfo)de.Value;
            if(quest.state == 1) {
                return quest;
            }
        }
        return null;
    }
	
	public class QuestInfo {
        private int _id;

        public int id {
            set {
                _id = value;
                info = (quest_info)BaseData.Cache.QuestInfoList[_id];
            }
            get {
                return _id;
            }
        }
		
        public int max{ set;get;}
		
        public int num{ set;get;}
		
        public int state{ set;get;}
		
        public int nextid{ set;get;}
		
        public quest_info info;
		
    }
}
