/*
 * Renders one map tile of the world-war view: a terrain sprite chosen from a numeric resource
 * code, plus optional overlay children for side ownership, a mark sign, a city or fortress, a
 * defender badge, a protection marker and a countdown. showFloor is the entry point. It tears down
 * every overlay and then rebuilds only the ones the PosInfo calls for, so the tile reflects just
 * the latest data. Overlays are made by cloning the static prefab transforms, which must be
 * assigned before any show call. Countdowns run through InvokeRepeating on named methods and
 * compare stored end times against Data.role.local_time once per second.
 */
using UnityEngine;
using LitJson;
public class WorldFloor : BaseMonoBehaviour
{
    /// <summary>
    /// Shared templates cloned with NGUITools.AddChild; each show method dereferences its prefab,
    /// so a null one throws when that overlay is first needed.
    /// </summary>
    public static Transform cityPrefab;
    public static Transform levelPrefab;
    public static Transform placePrefab;
    public static Transform cancelPrefab;
    public static Transform signPrefab;

    public static Transform defPrefab;
    public static Transform proPrefab;
    private UISprite floorSp;

    WorldCity city;
    private Transform levelObj;
    private Transform flagObj;
    private Transform placeObj;
    private Transform cancelObj;
    private Transform defObj;
    private Transform proObj;
    private Transform signObj;

    private UISprite buildingSp;

    public UILabel timeTxt;
    public wow_mine_info mineInfo;
    /// <summary>
    /// Tile data from the last showFloor call; checkCD and onCancelBtnClick read it, so they need a
    /// non-null value to have been passed in.
    /// </summary>
    public WorldWarData.PosInfo posInfo;
    /// <summary>
    /// These hold end times, not durations: each tick computes the remaining seconds as this value
    /// minus Data.role.local_time.
    /// </summary>
    private int cancelTime;
    private int protectTime;
    public int resType;
    public void Awake()
    {
        // Requires a UISprite on this object and a child named building with its own UISprite;
        // FindChild returns null otherwise and the GetComponent call throws.
        floorSp = GetComponent<UISprite>();
        buildingSp = transform.FindChild("building").GetComponent<UISprite>();
    }


    public void showFloor(WorldWarData.PosInfo pos, int mapRes, int px, int py)
    {
        resType = mapRes;
        // Every overlay is removed first so nothing from the tile's previous contents survives;
        // clearPro and clearCancel also stop their repeating timers.
        clearPlace();
        clearSign();
        clearCancel();
        clearCity();
        clearLevel();
        clearFlag();
        clearDef();
        clearPro();

        floorSp.spriteName = "a0";
        buildingSp.gameObject.SetActive(false);
        // Example: mapRes 12 maps to building sprite b1. The result a0, from mapRes 1 or any value
        // above 60, leaves the building sprite hidden.
        string count = getCountStr(mapRes);
        if (count != "a0")
        {
            buildingSp.spriteName = count;
            buildingSp.gameObject.SetActive(true);
        }

        posInfo = pos;
        // The mark check runs before the null test, so a mark sign appears even on a tile with no
        // position data.
        checkMark(px, py);

        mineInfo = null;
        if (posInfo == null)
        {
            return;
        }
        // Types are compared as strings because PosInfo.type holds the text form of the TILE_
        // constants. Only land and fortress tiles read the countdown string; the other types get
        // the side overlay without a timer.
        if (posInfo.type == WorldWarData.TILE_LAND.ToString())
        {
            showPlace(pos.side);
            checkCD();
        }
        else if (posInfo.type == WorldWarData.TILE_SIDE.ToString() || posInfo.type == WorldWarData.TILE_BUILDING_WALL.ToString())
        {
            showPlace(pos.side);
        }
        else if (posInfo.type == WorldWarData.TILE_CITY.ToString() ||
            posInfo.type == WorldWarData.TILE_BUILDING_SMALL.ToString() ||
            posInfo.type == WorldWarData.TILE_BUILDING_MIDDLE.ToString() ||
            posInfo.type == WorldWarData.TILE_BUILDING_LARGE.ToString())
        {
            showCity(pos);
            showPlace(pos.side);
        }
        else if (posInfo.type == WorldWarData.TILE_FORTRESS.ToString())
        {
            // Fortress tiles need pos.city to be set, since its uname is read here.
            showFortress(pos.city.uname, pos.armyNum);
            showPlace(pos.side);
            checkCD();
        }
        else
        {
            showPlace(pos.side);
        }
        // Defender and protection overlays are handled after the side overlay, so a def string
        // still shows even when showPlace with side 0 has just cleared the badge.
        if (!string.IsNullOrEmpty(pos.def))
        {
            showDef(pos.def);
        }
        if (pos.protect > 0)
        {
            showProtect(pos.protect);
        }
    }
    private void checkCD()
    {
        // showCD has the form code-time; for example 2-500 calls showBuild(500). Codes 1 to 4 go
        // to showCancel, showBuild, showFarm and showFight, and any other code shows nothing. The
        // time is an end time on the same clock as Data.role.local_time.
        if (!string.IsNullOrEmpty(posInfo.showCD))
        {
            string[] arr = StringUtil.Split(posInfo.showCD, "-");
            if (arr[0] == "1")  //out
            {
                showCancel(System.Convert.ToInt32(arr[1]));
            }
            else if (arr[0] == "2") //build
            {
                showBuild(System.Convert.ToInt32(arr[1]));
            }
            else if (arr[0] == "3") //farm
            {
                showFarm(System.Convert.ToInt32(arr[1]));
            }
            else if (arr[0] == "4") //attack
            {
                showFight(System.Convert.ToInt32(arr[1]));
            }
        }
    }
    /// <summary>
    /// Built on first use: the number of terrain variants in each of nine categories, 60 in total.
    /// Category i uses the sprite prefix letter a plus i.
    /// </summary>
    int[] titleArr;
    private string getCountStr(int count)
    {
        if (titleArr == null)
        {
            titleArr = new int[9];
            titleArr[0] = 10;//平原
            titleArr[1] = 8;//丛林
            titleArr[2] = 8;//荒漠
            titleArr[3] = 8;//高原
            titleArr[4] = 5;//湖泊
            titleArr[5] = 5;//雪山
            titleArr[6] = 5;//红色山脉
            titleArr[7] = 8;//城区
            titleArr[8] = 3;//要塞
        }
        int num = 0;
        // Walks the running total until count falls inside a category, then returns that
        // category's letter and the zero-based offset within it. Example: count 12 passes a (total
        // 10) and lands in b (total 18), giving b plus 12 minus 10 minus 1, which is b1.
        for (int i = 0; i < titleArr.Length; i++)
        {
            num += titleArr[i];
            if (count <= num)
            {
                char a = System.Convert.ToChar(97 + i);
                return a + (count - (num - titleArr[i])-1).ToString();
            }
        }
        // Counts above the total of 60 fall back to a0.
        return "a" + 0;
    }
    public static void initPool()
    {
    }
    public static void ClearPool()
    {
    }
    public void showCity(WorldWarData.PosInfo pos)
    {
        // Any previous city child is destroyed first so only one WorldCity exists under the tile;
        // the prefab must carry a WorldCity component.
        clearCity();
        Transform obj = NGUITools.AddChild(gameObject, cityPrefab.gameObject).transform;
        obj.gameObject.SetActive(true);
        city = obj.GetComponent<WorldCity>();
        city.show(pos);
    }
    /// <summary>
    /// Same as the PosInfo overload, but fills the city from movement data.
    /// </summary>
    public void showCity(WorldWarData.moveInfo moveInfo)
    {
        clearCity();
        Transform obj = NGUITools.AddChild(gameObject, cityPrefab.gameObject).transform;
        obj.gameObject.SetActive(true);
        city = obj.GetComponent<WorldCity>();
        city.show(moveInfo);
    }
    public void clearCity()
    {
        if (city != null)
        {
            // Destroys the whole child object, not just the component, and nulls the field so the
            // next show creates a fresh one.
            Destroy(city.gameObject);
            city = null;
        }
    }
    
    public void clearLevel()
    {
        if (levelObj != null)
        {
            Destroy(levelObj);
            levelObj = null;
        }
    }
    public void clearFlag()
    {
        if (flagObj != null)
        {
            Destroy(flagObj);
            flagObj = null;
        }
    }
   
    /// <summary>
    /// Reuses the city prefab and the single city slot, so a fortress replaces any city shown
    /// before it.
    /// </summary>
    public void showFortress(string nameStr, int count)
    {
        clearCity();
        Transform obj = NGUITools.AddChild(gameObject, cityPrefab.gameObject).transform;
        obj.gameObject.SetActive(true);
        city = obj.GetComponent<WorldCity>();
        city.showFortress(nameStr, count);
    }
    public void showPlace(int side)
    {
        // The side overlay is created once; later calls only change its sprite name.
        if (placeObj == null)
        {
            placeObj = NGUITools.AddChild(gameObject, placePrefab.gameObject).transform;
            placeObj.gameObject.SetActive(true);
        }

        // Default sprite for any side value that is not self, enemy or 0. Side 0 blanks the sprite
        // and removes the defender badge.
        string str = "myselfs";
        if (side == WorldWarData.SIDE_SELF)
        {
            str = "Friendly";
        }
        else if (side == WorldWarData.SIDE_ENEMY)
        {
            str = "select1";
        }
        else if (side == 0)
        {
            str = string.Empty;
            clearDef();
        }
        placeObj.GetComponent<UISprite>().spriteName = str;
    }
    public void clearPlace()
    {
        if (placeObj != null)
        {
            Destroy(placeObj.gameObject);
            placeObj = null;
        }
    }
    public void checkMark(int x,int y)
    {
        // Data.worldWar decides whether these coordinates are marked. A false result leaves an
        // existing sign in place, which is why showFloor clears the sign first.
        if (Data.worldWar.checkMark(x, y))
        {
            showSign();
        }
    }
    public void showSign()
    {
        // Repeated calls keep a single sign child.
        if (signObj == null)
        {
            signObj = NGUITools.AddChild(gameObject, signPrefab.gameObject).transform;
            signObj.gameObject.SetActive(true);
        }
    }

    public void clearSign()
    {
        if (signObj != null)
        {
            Destroy(signObj.gameObject);
            signObj = null;
        }
    }
    public void clearDef()
    {
        if (defObj != null)
        {
            Destroy(defObj.gameObject);
            defObj = null;
        }
    }

    //保护
    public void clearPro()
    {
        if (proObj != null)
        {
            Destroy(proObj.gameObject);
            proObj = null;
        }
        // Stops the protection tick even when no overlay exists, so a later showProtect starts a
        // single fresh repeat.
        CancelInvoke("showProtectTime");
    }
    
    /// <summary>
    /// 出征倒计时
    /// </summary>
    public void showCancel(int time)
    {
        // All four countdown kinds share one cancelObj. This one keeps whatever icon the object
        // already has, while showFarm, showBuild and showFight overwrite cancelSp.
        if (cancelObj == null)
        {
            cancelObj = NGUITools.AddChild(gameObject, cancelPrefab.gameObject).transform;
            cancelObj.gameObject.SetActive(true);
        }
        timeTxt = cancelObj.FindChild("timeTxt").GetComponent<UILabel>();
        cancelTime = time;
        // The label is drawn immediately. Calling CancelInvoke before InvokeRepeating prevents
        // stacked one-second repeats when the timer is restarted.
        showCancelTime();
        CancelInvoke("showCancelTime");
        InvokeRepeating("showCancelTime", 1, 1);
    }
    void onCancelBtnClick(GameObject go)
    {
        JsonData data = new JsonData();
        // Asks the server to give up this tile, identified by its coordinates, with type 2;
        // posInfo must be set.
        data["x"] = posInfo.pos.x;
        data["y"] = posInfo.pos.y;
        data["type"] = "2";
        Socket.Send(CMD.WorldWar_giveup, data);
    }
    private void showCancelTime()
    {
        if (timeTxt != null)
            {
                // A remaining time of 0 is still displayed; the overlay is removed on the first
                // tick where the result goes negative.
                int time = cancelTime - Data.role.local_time;
                timeTxt.text = StringUtil.timeFormat(time, true, false);
                if (time < 0)
                {
                    clearCancel();
                }
            }
    }
    public void clearCancel()
    {
        if (cancelObj != null)
        {
            Destroy(cancelObj.gameObject);
            cancelObj = null;
            // Every start path creates cancelObj before scheduling the repeat, so the repeat only
            // needs stopping when an object exists.
            CancelInvoke("showCancelTime");
        }
    }


    /// <summary>
    /// 屯田
    /// </summary>
    public void showFarm(int time)
    {
        if (cancelObj == null)
        {
            cancelObj = NGUITools.AddChild(gameObject, cancelPrefab.gameObject).transform;
            cancelObj.gameObject.SetActive(true);
        }
        // Only the icon differs from the other countdowns; timing uses the same cancelTime and
        // showCancelTime.
        cancelObj.FindChild("cancelSp").GetComponent<UISprite>().spriteName = "hoarding1x";

        timeTxt = cancelObj.FindChild("timeTxt").GetComponent<UILabel>();
        cancelTime = time;
        showCancelTime();
        CancelInvoke("showCancelTime");
        InvokeRepeating("showCancelTime", 1, 1);
    }
    /// <summary>
    /// 建造
    /// </summary>
    public void showBuild(int time)
    {
        if (cancelObj == null)
        {
            cancelObj = NGUITools.AddChild(gameObject, cancelPrefab.gameObject).transform;
            cancelObj.gameObject.SetActive(true);
        }
        cancelObj.FindChild("cancelSp").GetComponent<UISprite>().spriteName = "build1x";

        timeTxt = cancelObj.FindChild("timeTxt").GetComponent<UILabel>();
        cancelTime = time;
        showCancelTime();
        CancelInvoke("showCancelTime");
        InvokeRepeating("showCancelTime", 1, 1);
    }
    
    string getSign(string uid,string union_id)
    {
        // Classifies an owner as 1 for the local player, 2 for the same union and 3 otherwise.
        // These are the same codes that the pipe form of showDef tests.
        if (uid == Data.role.uid)
        {
            return "1";
        }
        else if (union_id == Data.role.union_id)
        {
            return "2";
        }
        return "3";
    }
    public void clearRes(int num) 
    {
        if (flagObj != null)
        {
            Destroy(flagObj);
            flagObj = null;
        }
        if (mineInfo != null)
        {

        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    public void showFight(int time)
    {
        if (cancelObj == null)
        {
            cancelObj = NGUITools.AddChild(gameObject, cancelPrefab.gameObject).transform;
            cancelObj.gameObject.SetActive(true);
        }
        // Attack countdowns also switch on the fightSp child, which stays on until clearCancel
        // destroys the shared object.
        cancelObj.FindChild("cancelSp").GetComponent<UISprite>().spriteName = "attack a city";
        cancelObj.FindChild("fightSp").gameObject.SetActive(true);
        timeTxt = cancelObj.FindChild("timeTxt").GetComponent<UILabel>();
        cancelTime = time;
        showCancelTime();
        CancelInvoke("showCancelTime");
        InvokeRepeating("showCancelTime", 1, 1);
    }



    /// <summary>
    /// 显示防守
    /// </summary>
    /// <param name="type">-1自己驻扎，-2工会成员驻扎，3敌人</param>
    public void showDef(string type)
    {
        // An empty type removes the badge instead of creating one.
        if (string.IsNullOrEmpty(type))
        {
            clearDef();
            return;
        }
        if (defObj == null)
        {
            defObj = NGUITools.AddChild(gameObject, defPrefab.gameObject).transform;
            defObj.gameObject.SetActive(true);
        }
        UILabel numTxt = defObj.FindChild("numTxt").GetComponent<UILabel>();
        UISprite bkSp = defObj.GetComponent<UISprite>();
        string str;
        // The input has two formats. An owner|count value such as 2|300 gives the friendly sprite
        // with label 300, while a bare code such as -1 picks a variant sprite and clears the count
        // label. Unrecognised owner codes fall through to the enemy sprites.
        if (type.IndexOf("|", System.StringComparison.Ordinal) != -1)
        {
            string[] arr = StringUtil.Split(type, "|");
            string value = arr[1];
            numTxt.text = value;
            str = arr[0];
            if (str == "1")
            {
                bkSp.spriteName = "self";
            }
            else if (str == "2")
            {
                bkSp.spriteName = "friendly";
            }
            else
            {
                bkSp.spriteName = "Enemy";
            }
        }
        else
        {
            str = type;
            if (str == "-1")
            {
                bkSp.spriteName = "myself2";
            }
            else if (str == "-2")
            {
                bkSp.spriteName = "friendly2";
            }
            else
            {
                bkSp.spriteName = "Enemy2";
            }
            numTxt.text = string.Empty;
        }
        // Resizes the badge to the native dimensions of the sprite just chosen.
        bkSp.MakePixelPerfect();    
    }

    public void showProtect(int protect) 
    {
        if (proObj == null)
        {
            proObj = NGUITools.AddChild(gameObject, proPrefab.gameObject).transform;
            proObj.gameObject.SetActive(true);
        }
        // Stores an end time. Unlike the countdowns, nothing is checked immediately; the first
        // check happens one second later.
        protectTime = protect;
        CancelInvoke("showProtectTime");
        InvokeRepeating("showProtectTime", 1, 1);
    }
    private void showProtectTime()
    {
        // Removes the protection overlay once the end time is reached or passed; this tick updates
        // no label.
        int time = protectTime - Data.role.local_time;
        if (time <= 0)
        {
            clearPro();
        }
    }
}
