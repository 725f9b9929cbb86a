/*
 * Holds one mystery dungeon run and turns its raw JSON segments into usable lists. init must run
 * after id, list and block are set. It looks up the dungeon config, builds one dungeon_event per
 * segment and records the blocked positions. initAutoInfo separately converts the auto-battle
 * segments in run.
 */
using System;
using System.Collections;
public class MysteryData : BaseData
{
	public dungeon now;
	public ArrayList eventList;
	public ArrayList autoList;
	public Hashtable blockList;
	public bool isGuide;
	public int nowGuide;
	
	public int id{ set;get;}

	public int maxid{set;get;}
	
	public int num{set;get;}
	
	//事件总长度
	public int total{ set;get;}

	public int position{ set;get;}

	public int oldposition { set;get;}

	public int step { set;get;}

	public int auto{set;get;}	

	public int point{set;get;}

	public int done{set;get;}	

	public int finish{set;get;}	

	public int first{set;get;}	

	public int expireTime{set;get;}	
	
	public int state{set;get;}
	//剩余刷新自动战斗的方式
	public string give{set;get;}
	//地下城的分段数据
	public LitJson.JsonData[] list{set;get;}
	//地下城的阻挡数据
	public LitJson.JsonData[] block{set;get;}
	//自动战斗的分段数据
	public LitJson.JsonData[] run{set;get;}
	//当前特殊效果	
	public LitJson.JsonData effect{set;get;}
	//已使用的付费次数
	public int payUsed { set;get;}
	
	public void init()
	{
		//配置表
		now = (dungeon)BaseData.Cache.DungeonList[id];
		eventList = new ArrayList();
		blockList = new Hashtable ();
		int len = list.Length;
		for (int i=0; i<len; i++) {
			// A null or empty segment becomes an event with id 0, so eventList stays the same
			// length as list.
			String _item = list[i]==null?null:list[i].ToString();

			dungeon_event _info;

			if(!string.IsNullOrEmpty(_item))
			{
				string[] arr = StringUtil.Split(_item,":");
				string id = arr[0];
				string value = arr[1];
				switch(id)
				{
					case "1":
						_info = new dungeon_event(){id = 1,item = value};
						break;
					case "3":
						// Kind 3 copies every property of the cached event template into a new
						// object by reflection, so the trigger and level overrides below leave the
						// cache untouched.
						_info = new dungeon_event();
						dungeon_event _ev = (dungeon_event )BaseData.Cache.DungeonEventList [Convert.ToInt32(value)];
						System.Reflection.PropertyInfo[] infoT = _ev.GetType().GetProperties();
						for(int j=0;j<infoT.Length;j++)
						{
							System.Reflection.PropertyInfo q = _info.GetType().GetProperty(infoT[j].Name);
							q.SetValue(_info,infoT[j].GetValue(_ev,null),null);
						}
						if(arr.Length>2)
						{
							_info.trigger = Convert.ToInt32(arr[2]);
							if(arr.Length>3) _info.level = arr[3];
						}
						break;
					case "2":
						// Kind 2 uses the cached event object itself rather than a copy, and sets
						// its id to 2.
						_info = (dungeon_event )BaseData.Cache.DungeonEventList [Convert.ToInt32(value)];
						_info.id = 2;
						break;
					default:
						// Unknown kinds are treated like kind 1.
						_info = new dungeon_event(){id = 1,item = value}; 
						break;
				}
			}else{
				_info = new dungeon_event(){id = 0};
			}			
			eventList.Add(_info);
		}

		len = block.Length;

		for (int i=0; i<len; ++i) {
			// Positions are stored as strings, and checkBlock converts its int the same way;
			// Hashtable.Add throws if block repeats a position.
			blockList.Add(block[i].ToString(),true);
		}
	}

	public bool checkBlock(int pos)
	{
		return blockList.Contains(pos+"");
	}

	public void initAutoInfo()
	{
		autoList = new ArrayList();
		for (int i=0; i<run.Length; ++i) {
			AutoList _al = json2info<AutoList>(run[i]);
			autoList.Add(_al);
		}
	}

	public class AutoList
	{
		public int point{ set;get;}
		public string res{ set;get;}
		
	}
}
