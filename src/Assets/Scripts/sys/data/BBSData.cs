/*
 * Keeps the newest and hottest comment lists for a hero. Each list is rebuilt from server JSON as
 * an ArrayList of Msg by its own init method. Both stay null until that method runs.
 */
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
        // Each call replaces the list instead of appending to it, so entries from before a refresh
        // are dropped.
        this.newList = new ArrayList(base.json2list<BBSData.Msg>(list));
    }

    public void initHotList(JsonData list)
    {
        this.hotList = new ArrayList(base.json2list<BBSData.Msg>(list));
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
