/*
 * Parses resource strings of the form type:key:num[:rate], with entries joined by semicolons, into
 * ResInfo objects or game items. Each static converter splits on the outer separator, skips empty
 * pieces and hands each piece to parse through str2info or str2item. parse decides how the amount
 * field is read. str2List puts both kinds in one list, so its callers must check each element's
 * type.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;

public class ResInfo
{
	public static int TYPE_REQUIRE 				= 1;
	public static int TYPE_CONSUME 				= 2;
	public static int TYPE_ITEM 				= 3;
	public static int TYPE_MENU					= 4;
	public static int TYPE_QUEST				= 5;
	public static int TYPE_PLAYER				= 6;
    public static int TYPE_RUNE                 = 7;
	/// <summary>
	/// Only the first character of each separator is used when splitting.
	/// </summary>
	public static string SEPARATOR_EXTERNAL 	= ";";
	public static string SEPARATOR_INTERNAL 	= ":";

    public int type;
    public string key;
    public long num;
	public int rate {set; get;}
    public string prams;

    public string numStr
    {
        get { return StringUtil.format(num); }
    }

    public void parse(string data)
    {
        string[] ds = data.Split(SEPARATOR_INTERNAL[0]);
        parse(ds);
    }

    public void parse(string[] strArr)
    {		
		// With fewer than three fields, only key is set, from the first field; type, num and rate
		// keep their defaults.
		if(strArr.Length<3){
			key = strArr[0];
			Debuger.Log(strArr[0]+"->参数不符");
			return;
		}

        type = Convert.ToInt32(strArr[0]);
        key = strArr[1];
        // An amount containing a dash, such as 1-5, is not read as a number: num becomes 1 and the
        // raw text is kept in prams.
        if(strArr[2].IndexOf("-", StringComparison.Ordinal)==-1)
        {
            num = Convert.ToInt64(strArr[2]);
        }
        else
        {
            num = 1;
            prams = strArr[2];
        }
		// A non-empty fourth field sets rate and also replaces prams, so 3:1001:1-5:20 ends with
		// num 1, rate 20 and prams "20".
		if(strArr.Length>3 && !string.IsNullOrEmpty(strArr[3]))
		{
			rate = Convert.ToInt32(strArr[3]);
            prams = strArr[3];
		}

    }
	
	/// <summary>
	/// Copies field by field; every field is a value type or a string.
	/// </summary>
	public ResInfo clone(){
		ResInfo _tar = new ResInfo(){type = type,key = key,num = num,rate = rate,prams = prams};
		return _tar;
	}

    public static List<ResInfo> str2list(string str)
    {
        List<ResInfo> list = new List<ResInfo>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        string[] s = str.Split(SEPARATOR_EXTERNAL[0]);
        foreach(string one in s)
        {
            ResInfo r = str2info(one);
            if(r != null)
            {
                list.Add(r);
            }
        }
        return list;
    }
    
    public static ResInfo str2info(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        ResInfo r = new ResInfo();
        r.parse(str.Split(SEPARATOR_INTERNAL[0]));
        return r;
    }
		
	public static ItemInfo res2item(ResInfo info){
		if(info == null){
			return null;
		}
		// Only TYPE_ITEM entries become items; any other type yields null.
		ItemInfo item = info.type == ResInfo.TYPE_ITEM ? ItemInfo.createItemInfoByBaseId(info.key,info.num) : null;
		return item;
	}

    public static ItemInfo str2item(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }
        ResInfo r = new ResInfo();
        r.parse(str.Split(SEPARATOR_INTERNAL[0]));
        // Builds an item whatever the type field says, and passes prams along so a dashed amount
        // or a rate reaches the item.
        ItemInfo item = ItemInfo.createItemInfoByBaseId(r.key,r.num);
        item.prams = r.prams;
        return item;
        
    }


    public static List<ItemInfo> str2itemList(string str)
    {
        List<ItemInfo> list = new List<ItemInfo>();
        if(string.IsNullOrEmpty(str))
        {
            return list;
        }
        string[] s = str.Split(SEPARATOR_EXTERNAL[0]);
        foreach (string one in s)
        {
            ItemInfo item = str2item(one);
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }
    public static ArrayList str2List(string str)
    {
        ArrayList list = new ArrayList();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        string[] s = str.Split(SEPARATOR_EXTERNAL[0]);
        foreach (string one in s)
        {
            ResInfo item = str2info(one);
            if (item == null)
            {
                continue;
            }
            // Item entries are parsed a second time through str2item so the list holds an
            // ItemInfo; other types stay as ResInfo.
            if (item.type == ResInfo.TYPE_ITEM)
            {
                ItemInfo _item = str2item(one); 
                list.Add(_item);

            }
            else
            {
                list.Add(item);
            }
            
        }
        return list;
    }
}
