using LitJson;
using System.Collections;

/// <summary>
/// 英雄评论: 最新与最热的评论列表
/// </summary>
public class BBSData : BaseData
{
    /// <summary>
    /// 能否发表评论(1 能)
    /// </summary>
    public int can;

    public ArrayList newList;
    public ArrayList hotList;

    public void initNewList(JsonData list)
    {
        this.newList = this.toList(list);
    }

    public void initHotList(JsonData list)
    {
        this.hotList = this.toList(list);
    }

    private ArrayList toList(JsonData list)
    {
        ArrayList arr = new ArrayList();
        if (list != null && list.IsArray)
        {
            for (int i = 0; i < list.Count; i++)
            {
                arr.Add(base.json2info<BBSData.Msg>(list[i]));
            }
        }
        return arr;
    }

    public class Msg
    {
        public int id { get; set; }
        public string uid { get; set; }
        public string role_name { get; set; }
        public string msg { get; set; }
        public int quality { get; set; }
        public string mod { get; set; }
        public int like { get; set; }
        public int best { get; set; }
        public int league_pos { get; set; }
        public int league_id { get; set; }
    }
}
