/*
 * Prepares a maze floor for display after the server reply is mapped onto the properties. init
 * looks up the chapter config for id and parses events into GridEvent rows. It then builds
 * eventCfgList in the same order, so eventsList[i] and eventCfgList[i] describe the same grid.
 * Finally it copies finish into doneList, keyed by "row_col".
 */
using System.Collections;
using LitJson;

/// <summary>
/// 试炼(秘境): 当前地图与层, 角色所在格子, 已开的格子, 格子上的事件, 探索与宝箱、妖魔的计数
/// </summary>
public class MazeData : BaseData
{
    public int id { get; set; }
    public int type { get; set; }
    public int row { get; set; }
    public int col { get; set; }
    public int done { get; set; }
    public int kind { get; set; }
    public int show { get; set; }
    public int expire { get; set; }
    public int crit { get; set; }
    public int box_num { get; set; }
    public int box_max { get; set; }
    public int npc_num { get; set; }
    public int npc_max { get; set; }
    public int search_num_1 { get; set; }
    public int search_num_2 { get; set; }
    public int search_num_3 { get; set; }

    /// <summary>
    /// 已走过的格子: "行_列,行_列"
    /// </summary>
    public string list { get; set; }

    /// <summary>
    /// 服务器的事件 {row, col, id} 与已完成的格子 {"行_列": 图标}
    /// </summary>
    public JsonData[] events { get; set; }
    public JsonData finish { get; set; }

    public fb_chapter nowInfo;
    public ArrayList eventsList = new ArrayList();
    public ArrayList eventCfgList = new ArrayList();
    public Hashtable doneList = new Hashtable();

    public void init()
    {
        nowInfo = (fb_chapter)Cache.FbChapterList[id];
        eventsList = new ArrayList(json2list<GridEvent>(events));
        eventCfgList = new ArrayList();
        foreach (GridEvent ev in eventsList)
        {
            // Each event adds exactly one config entry, which keeps the two lists index-aligned.
            eventCfgList.Add(Cache.FbEventList[ev.id]);
        }
        doneList = new Hashtable();
        // A missing or non-object finish leaves doneList empty. Each icon value is stored as its
        // ToString text.
        if (finish != null && finish.IsObject)
        {
            foreach (string key in finish.Keys)
            {
                doneList[key] = finish[key].ToString();
            }
        }
    }

    public class GridEvent
    {
        public int row { get; set; }
        public int col { get; set; }
        public int id { get; set; }
    }
}
