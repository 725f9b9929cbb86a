/*
 * Keeps the friend screen's lists, built from server JSON. init fills the friend, sent-bless,
 * received-bless, notify and black lists, and the other methods replace or edit a single list when
 * later messages arrive. Each friend gets bless 0 when its uid is in blessOutList and 1 otherwise,
 * so blessOutList must be filled before friends are parsed, as init does. friendList is then
 * sorted on that flag, with friends not yet blessed first.
 */
using System;
using System.Collections;

public class FirendData : BaseData
{
    public ArrayList addFirendList;

    public ArrayList friendList;

    public ArrayList notifyList;

    public ArrayList blessInList;

    public ArrayList blessOutList;

    public ArrayList onlineList;

    public ArrayList blackList;
    
    /// <summary>
    /// Number of uids in blessOutList, set by init and initBless; 0 when none were sent.
    /// </summary>
    public int blessCount;
    
    public FirendData()
    {
    }

    public LitJson.JsonData[] friend { get; set; }

    public LitJson.JsonData[] black { get; set; }

    public LitJson.JsonData notify { get; set; }

    public LitJson.JsonData[] bless_in { get; set; }

    public LitJson.JsonData[] bless_out { get; set; }

    public int bless_in_num { get; set; }

    public LitJson.JsonData[] online { get; set; }

    /// <summary>
    /// Recreates the sent-bless, received-bless, friend, black and notify lists on each call;
    /// onlineList and addFirendList keep their contents.
    /// </summary>
    public void init()
    {
        blessOutList = new ArrayList();
        blessInList = new ArrayList();
        friendList = new ArrayList();
        blackList = new ArrayList();
        blessCount = 0;
        // bless_out is read first because isBlessed, used while parsing friends, looks uids up in
        // blessOutList.
        if (bless_out != null)
        {
            for (int i = 0; i < bless_out.Length; i++)
            {
                // Entries are stored as the string each JsonData gives from ToString, and
                // isBlessed compares uids against that text.
                blessOutList.Add(bless_out[i].ToString());
            }
            blessCount = blessOutList.Count;
        }

        if (friend != null)
        {
            for (int i = 0; i < friend.Length; i++)
            {
                FirendInfo info = json2info<FirendInfo>(friend[i]);
                friendList.Add(info);
                info.bless = isBlessed(info.uid)? 0: 1;
            }
        }

        // ArrayList.Sort is not stable, so friends with an equal bless flag may change their
        // relative order.
        friendList.Sort(new FirendCompare());

        notifyList = new ArrayList();
        if (notify != null)
        {
            // notify is a JSON object, not an array: each property's value becomes a FirendInfo
            // and the keys are dropped.
            IDictionary list = notify;
            foreach (DictionaryEntry item in list)
            {
                FirendInfo info = json2info<FirendInfo>((LitJson.JsonData)item.Value);
                notifyList.Add(info);
            }
        }

        if (bless_in != null)
        {
            for (int i = 0; i < bless_in.Length; i++)
            {
                BlessInfo info = json2info<BlessInfo>(bless_in[i]);
                blessInList.Add(info);
            }
        }

        if (black != null)
        {
            for (int i = 0; i < black.Length; i++)
            {
                FirendInfo info = json2info<FirendInfo>(black[i]);
                blackList.Add(info);
            }
        }
    }

    public bool isBlessed(string uid)
    {
        // Linear search over the stored uid strings; a uid that is not present gives false.
        return blessOutList.Contains(uid);
    }

    /// <summary>
    /// Appends the given friends to the current list, sets each one's bless flag from blessOutList,
    /// then re-sorts the whole list.
    /// </summary>
    public void addFirend(LitJson.JsonData msg)
    {
        if (friendList == null)
        {
            friendList = new ArrayList();
        }

        if (msg != null)
        {
            for (int i = 0; i < msg.Count; i++)
            {
                FirendInfo info = json2info<FirendInfo>(msg[i]);
                friendList.Add(info);

                info.bless = isBlessed(info.uid) ? 0 : 1;
            }
        }

        friendList.Sort(new FirendCompare());
    }

    public void delFirend(string uid)
    {
        // Removes only the first entry with the uid, and breaking right after Remove keeps the
        // index loop valid; friendList must already exist.
        for (int i = 0; i < friendList.Count; i++)
        {
            FirendInfo info = (FirendInfo)friendList[i];
            if (info.uid == uid)
            {
                friendList.Remove(info);
                break;
            }
        }
    }

    /// <summary>
    /// For each uid in msg, removes the first matching BlessInfo, and the break ends that inner
    /// scan. E.g. msg ["a"] with blessInList a, b, a removes only the first a.
    /// </summary>
    public void removeBlessIn(LitJson.JsonData msg)
    {
        if (msg != null)
        {
            for (int i = 0; i < msg.Count; i++)
            {
                for (int j=0;j< blessInList.Count; j++)
                {
                    BlessInfo info = (BlessInfo)blessInList[j];
                    if (info.uid == msg[i].ToString())
                    {
                        blessInList.RemoveAt(j);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the sent-bless set. Friend entries already parsed keep their old bless flag, since
    /// nothing here recomputes it.
    /// </summary>
    public void initBless(LitJson.JsonData msg)
    {
        if (blessOutList == null)
        {
            blessOutList = new ArrayList();
        }
        blessOutList.Clear();
        blessCount = 0;
        if (msg != null)
        {
            for (int i = 0; i < msg.Count; i++)
            {
                blessOutList.Add(msg[i].ToString());
            }
            blessCount = blessOutList.Count;
        }
    }

    /// <summary>
    /// Cleared and then refilled, so a null msg leaves an empty list rather than the old one.
    /// </summary>
    public void initAddFirend(LitJson.JsonData msg)
    {
        if(addFirendList == null)
        {
            addFirendList = new ArrayList();
        }
        addFirendList.Clear();
        if(msg != null)
        {
            for(int i=0;i<msg.Count; i++)
            {
                FirendInfo info = json2info<FirendInfo>(msg[i]); 
                addFirendList.Add(info);
            }
        }
    }

    /// <summary>
    /// Same pattern as initAddFirend: a null msg leaves onlineList empty.
    /// </summary>
    public void initOnline(LitJson.JsonData msg)
    {
        if (onlineList == null)
        {
            onlineList = new ArrayList();
        }
        onlineList.Clear();
        if (msg != null)
        {
            for (int i = 0; i < msg.Count; i++)
            {
                Online info = json2info<Online>(msg[i]);
                onlineList.Add(info);
            }
        }
    }

    internal class FirendCompare : IComparer
    {
        public FirendCompare()
        {
        }

        public int Compare(object x, object y)
        {
            FirendInfo xx = (FirendInfo)x;
            FirendInfo yy = (FirendInfo)y;

            // Orders by bless descending, e.g. x.bless 0 and y.bless 1 give 1, which places y
            // first.
            return yy.bless - xx.bless;
        }
    }

    public class FirendInfo
    {
        public FirendInfo()
        {
        }

        public string uid { get; set; }

        public string role_name { get; set; }

        public string mod { get; set; }

        public int vip { get; set; }

        public int cpi { get; set; }

        public int online { get; set; }

        public int quality { get; set; }

        public int league_id { get; set; }

        public string league_short { get; set; }

        /// <summary>
        /// Overwritten after parsing: 1 when no blessing has been sent to this uid, 0 when one has.
        /// </summary>
        public int bless { get; set; }

        public int login_time { get; set; }
    }

    public class BlessInfo
    {
        public BlessInfo()
        {
        }

        public string uid { get; set; }

        public string role_name { get; set; }

        public string mod { get; set; }

        public int vip { get; set; }

        public int cpi { get; set; }

        public int online { get; set; }

        public int quality { get; set; }

        public int friend { get; set; }

        public int time { get; set; }

        public string settings { get; set; }

        public int status { get; set; }

        public int league_id { get; set; }
    }

    public class Online
    {
        public Online()
        {
        }

        public string uid { get; set; }

        public string role_name { get; set; }

        public string mod { get; set; }

        public int vip { get; set; }

        public int cpi { get; set; }

        public int quality { get; set; }

        public string short_name { get; set; }

        public int position { get; set; }

        public string main { get; set; }

    }
}
