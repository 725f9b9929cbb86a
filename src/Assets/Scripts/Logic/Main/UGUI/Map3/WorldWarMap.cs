/*
 * Shows a scrolling isometric world map built from a fixed 18 by 18 grid of floor tiles around a
 * world coordinate, and keeps it in step with server socket messages about tiles, marches, marks
 * and defence. Awake gathers the hidden template children, shares some with WorldFloor and creates
 * the avatar pool; OnEnable registers the socket handlers, and the first enable asks for the world
 * info. onWorldInfo then either opens the born panel or calls createMap, which builds the tiles
 * keyed "x|y" in floorList. Dragging or panning sets isCheck, so Update calls checkMap, and
 * changeMap recycles whole rows and columns by renaming their keys. When a move ends,
 * checkMapStatic asks the server for nearby areas that are not yet cached.
 */
using System;
using System.Collections.Generic;

using DG.Tweening;
using PathologicalGames;
using LitJson;
using UnityEngine;
using System.Collections;

public class WorldWarMap : BaseMonoBehaviour
{
    /// <summary>
    /// Layout constants for the isometric formula used in createMap, changeMap, showPos and
    /// getRealPos. With these values a tile at grid offset (xNum, yNum) sits at (75*xNum - 75*yNum,
    /// -51.5*(xNum + yNum)). Changing them moves every tile and changes the drag thresholds in
    /// checkMap.
    /// </summary>
    const float floorWidth = 150f;
    const float gapWidth = 75f;
    const float gapHeight = 103;

    /// <summary>
    /// The grid is built once as 18 by 18 = 324 tiles and is only recycled after that; wHalf and
    /// hHalf (9) give the offset from the lowest tile coordinate to the centre tile.
    /// </summary>
    const int wCount = 18;
    const int hCount = 18;
    const int wHalf = wCount / 2;
    const int hHalf = hCount / 2;
    const int createMax = wCount * hCount;

    /// <summary>
    /// Lowest world x and y held in floorList; the centre tile is (wHalf + nowX, hHalf + nowY), and
    /// changeMap moves both by the number of recycled columns or rows.
    /// </summary>
    private int nowX;
    private int nowY;

    /// <summary>
    /// Copies of nowX and nowY taken in createMap and never changed afterwards; changeMap measures
    /// each recycled tile's grid offset from them, so the tile lands where createMap would have
    /// placed it.
    /// </summary>
    private int changeX;
    private int changeY;

    /// <summary>
    /// Tile requested by showPos, which resetMap handles once the pan finishes; -1 means no request
    /// is pending.
    /// </summary>
    private int movePosX = -1;
    private int movePosY = -1;

    public GameObject group;

    private Transform floorPrefab;
    private Transform cityPrefab;
    private Transform flagPrefab;
    private Transform levelPrefab;
    private Transform placePrefab;
    private Transform selectPrefab;
    private Transform signPrefab;
    private Transform cancelPrefab;
    private Transform defPrefab;
    private Transform proPrefab;

    public Transform linePrefab;

    public BaseAvatar avatarPrefab;

    public Wow3MainUpPanel upPanel;

    public Wow3FortressPanel fortressPanel;

    public WorldWarPanel warPanel;

    /// <summary>
    /// Visible tiles keyed "x|y" by world coordinate; createMap and changeMap keep each key equal
    /// to the tile's GameObject name, and getFloorTran, toPoint and the tile click handler rely on
    /// that.
    /// </summary>
    private Dictionary<string, Transform> floorList;
    /// <summary>
    /// Group position that counts as "no drift"; checkMap measures the group's offset from it in
    /// whole tiles, and changeMap shifts it by those tiles after recycling.
    /// </summary>
    private Vector3 initPos;

    /// <summary>
    /// Group position set in createMap with the player's tile at the view centre; the citySp button
    /// and onMoveInfo pan back to it, and showPos adds its offsets to it.
    /// </summary>
    private Vector3 cityPos;

    /// <summary>
    /// World coordinate at createMap time; showPos, getRealPos and the distance label in Update
    /// measure tile offsets from it.
    /// </summary>
    private int initX;
    private int initY;

    /// <summary>
    /// Makes sure WorldWar_getinfo is sent only on the first enable of this component.
    /// </summary>
    private bool isFirst = true;

    /// <summary>
    /// Per-march drawing state keyed by line id: arrow sprite, anchor transforms, army avatar and
    /// end flag. createLine adds all four together and clearLine removes all four, so an id present
    /// in one is expected in all.
    /// </summary>
    private Dictionary<int, UISprite> lineList;
    private Dictionary<int, List<Transform>> lineObjList;
    private Dictionary<int, BaseAvatar> armyList;
    private Dictionary<int, GameObject> flagList;

    private const string poolName = "Avatar";
    /// <summary>
    /// Pool that army avatars are spawned from in createArmy and returned to in clearLine.
    /// </summary>
    private SpawnPool pool;

    /// <summary>
    /// Indicator shown by Update when the view centre is more than 5 km from the start tile;
    /// tapping it pans back to cityPos.
    /// </summary>
    private Transform citySp;
    private Transform cityArrow;

    /// <summary>
    /// selfTran is an empty child of group placed on the player's tile; middelTran is the tile at
    /// the view centre, refreshed by checkMap.
    /// </summary>
    private Transform selfTran;
    private Transform middelTran;
    private UILabel disTxt;

    /// <summary>
    /// Countdown label above the army picked in lookTarget; runRestTime is decremented once a
    /// second by showRunTimeInvoke.
    /// </summary>
    private GameObject runTip;
    private UILabel runTime;
    private int runRestTime;

    /// <summary>
    /// True while the group is being dragged or tweened; Update calls checkMap every second frame
    /// while it is set.
    /// </summary>
    private bool isCheck = false;

    /// <summary>
    /// Set by getSkipArea when a sampled area needs loading; checkMapStatic sends the load request
    /// and clears it.
    /// </summary>
    private bool needGet = false;

    private Transform menu;

    public WorldWarMapMenu mapMenu;

    /// <summary>
    /// Terrain bytes for a 1000 by 1000 grid, read by searchMap at index posY * 1000 + posX.
    /// </summary>
    private byte[] mapBytes;
    private Wow3BornPanel bornPanel;

    /// <summary>
    /// Factor read from the "wow_distance_unit" setting that turns a tile distance into the km
    /// figure in Update.
    /// </summary>
    private float disUnit;

    void Awake()
    {
        lineList = new Dictionary<int, UISprite>();
        lineObjList = new Dictionary<int, List<Transform>>();
        armyList = new Dictionary<int, BaseAvatar>();
        flagList = new Dictionary<int, GameObject>();

        // The floor child is the container that moves on screen: tiles, lines, flags, avatars and
        // selfTran are all parented to it.
        group = transform.FindChild("floor").gameObject;
        cityPrefab = this.transform.FindChild("cityPrefab");
        // Template children are hidden so that only their clones show; showSelect and showMenu
        // reparent the select marker and the menu directly instead of cloning them.
        cityPrefab.gameObject.SetActive(false);
        floorPrefab = this.transform.FindChild("floorPrefab");
        floorPrefab.gameObject.SetActive(false);
        flagPrefab = this.transform.FindChild("flagPrefab");
        flagPrefab.gameObject.SetActive(false);
        levelPrefab = this.transform.FindChild("levelPrefab");
        levelPrefab.gameObject.SetActive(false);
        placePrefab = this.transform.FindChild("placePrefab");
        placePrefab.gameObject.SetActive(false);
        selectPrefab = this.transform.FindChild("selectPrefab");
        selectPrefab.gameObject.SetActive(false);
        linePrefab = this.transform.FindChild("linePrefab");
        linePrefab.gameObject.SetActive(false);
        signPrefab = this.transform.FindChild("signPrefab");
        signPrefab.gameObject.SetActive(false);
        cancelPrefab = this.transform.FindChild("cancelPrefab");
        cancelPrefab.gameObject.SetActive(false);
        defPrefab = this.transform.FindChild("defPrefab");
        defPrefab.gameObject.SetActive(false);
        proPrefab = this.transform.FindChild("proPrefab");
        proPrefab.gameObject.SetActive(false);

        avatarPrefab.gameObject.SetActive(false);

        menu = transform.FindChild("menu");
        menu.gameObject.SetActive(false);
        mapMenu = menu.GetComponent<WorldWarMapMenu>();
        mapMenu.map = this;
        mapMenu.upPanel = upPanel;
        mapMenu.fortressPanel = fortressPanel;

        fortressPanel.map = this;

        // WorldFloor reads these templates through its static fields, so they are assigned before
        // WorldFloor.initPool is called.
        WorldFloor.cityPrefab = cityPrefab;
        WorldFloor.levelPrefab = levelPrefab;
        WorldFloor.placePrefab = placePrefab;
        WorldFloor.cancelPrefab = cancelPrefab;
        WorldFloor.signPrefab = signPrefab;
        WorldFloor.defPrefab = defPrefab;
        WorldFloor.proPrefab = proPrefab;

        WorldFloor.initPool();

        citySp = transform.FindChild("citySp");
        cityArrow = transform.FindChild("citySp/arrow");
        disTxt = transform.FindChild("citySp/disTxt").GetComponent<UILabel>();
        // Tapping the city indicator pans the group back to the position that centred the player's
        // tile.
        IndexPanel.RegistUIButton(citySp.gameObject, (GameObject go) =>
        {
            moveMap(cityPos);
        });
        citySp.gameObject.SetActive(false);

        floorList = new Dictionary<string, Transform>();

        // Creates the "Avatar" pool under this transform with the avatar prefab registered, so
        // pool.Spawn in createArmy can use it.
        pool = PoolManager.Pools.Create(poolName);
        pool.group.parent = transform;
        pool.group.localPosition = new Vector3(1.5f, 0, 0);
        pool.group.localRotation = Quaternion.identity;

        PrefabPool armyPool = new PrefabPool(avatarPrefab.transform);
        pool.CreatePrefabPool(armyPool);

        mapBytes = Res.LoadMapFromLocal();

        disUnit = (float)Convert.ToDouble(((setting_info)Cache.SettingInfo["wow_distance_unit"]).value);
    }

    void OnEnable()
    {
        // Handlers are added here and removed in OnDisable with the same pairs, so socket messages
        // only reach the map while it is active.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_getinfo, onWorldInfo);
            Socket.addCallBack(CMD.WorldWar_load, onLoadInfo);
            Socket.addCallBack(CMD.WorldWar_path, onCollectInfo);
            Socket.addCallBack(CMD.WorldWar_pathcls, onPathClsInfo);
            Socket.addCallBack(CMD.WorldWar_hold, onHoldInfo);
            Socket.addCallBack(CMD.WorldWar_move, onMoveInfo);
            Socket.addCallBack(CMD.WorldWar_idle, onIdleInfo);
            Socket.addCallBack(CMD.WorldWar_attack, onAttackInfo);
            Socket.addCallBack(CMD.WorldWar_tile, onTileInfo);
            Socket.addCallBack(CMD.WorldWar_finish, onFinishInfo);
            Socket.addCallBack(CMD.WorldWar_occupied, onOccupiedInfo);
            Socket.addCallBack(CMD.WorldWar_getMarkList, onMarkListInfo);
            Socket.addCallBack(CMD.WorldWar_mark, onMarkInfo);
            Socket.addCallBack(CMD.WorldWar_giveup, onGiveUpInfo);
            Socket.addCallBack(CMD.WorldWar_fortressInfo, onFortressInfo);
            Socket.addCallBack(CMD.WorldWar_notify, onNotifyInfo);
            Socket.addCallBack(CMD.WorldWar_fight, onFightInfo);
            Socket.addCallBack(CMD.WorldWar_migrate, onMigrateInfo);
            Socket.addCallBack(CMD.WorldWar_attackCity, onAttackCityInfo);

            // Later enables skip the request and reuse the data already loaded.
            if (isFirst)
            {
                Socket.Send(CMD.WorldWar_getinfo, null);
                isFirst = false;
            }
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_getinfo, onWorldInfo);
            Socket.removeCallBack(CMD.WorldWar_load, onLoadInfo);
            Socket.removeCallBack(CMD.WorldWar_path, onCollectInfo);
            Socket.removeCallBack(CMD.WorldWar_pathcls, onPathClsInfo);
            Socket.removeCallBack(CMD.WorldWar_hold, onHoldInfo);
            Socket.removeCallBack(CMD.WorldWar_move, onMoveInfo);
            Socket.removeCallBack(CMD.WorldWar_idle, onIdleInfo);
            Socket.removeCallBack(CMD.WorldWar_attack, onAttackInfo);
            Socket.removeCallBack(CMD.WorldWar_tile, onTileInfo);
            Socket.removeCallBack(CMD.WorldWar_finish, onFinishInfo);
            Socket.removeCallBack(CMD.WorldWar_occupied, onOccupiedInfo);
            Socket.removeCallBack(CMD.WorldWar_getMarkList, onMarkListInfo);
            Socket.removeCallBack(CMD.WorldWar_mark, onMarkInfo);
            Socket.removeCallBack(CMD.WorldWar_giveup, onGiveUpInfo);
            Socket.removeCallBack(CMD.WorldWar_fortressInfo, onFortressInfo);
            Socket.removeCallBack(CMD.WorldWar_notify, onNotifyInfo);
            Socket.removeCallBack(CMD.WorldWar_fight, onFightInfo);
            Socket.removeCallBack(CMD.WorldWar_migrate, onMigrateInfo);
            Socket.removeCallBack(CMD.WorldWar_attackCity, onAttackCityInfo);
        }
    }

    void onAttackCityInfo(JsonData msg)
    {
        // A type of 3 plays siege animation variant 2; any other type plays variant 1.
        int type = (int)msg["data"]["type"];
        if (type != 3)
            main.showWow3SiegeAnimationPanel(1);
        else
            main.showWow3SiegeAnimationPanel(2);
    }

    void onMigrateInfo(JsonData msg)
    {
        // Resetting the position to (0, 0) is the same test onWorldInfo uses to decide that the
        // player must choose a birth place again.
        Data.worldWar.x = 0;
        Data.worldWar.y = 0;
        Data.worldWar.alliance_id = string.Empty;

        // The born panel is loaded from resources the first time it is needed and reused
        // afterwards.
        if (bornPanel == null)
        {
            bornPanel = ToolKit.loadPrefab<Wow3BornPanel>("panles/Wow3BornPanel", transform.parent, "Wow3BornPanel");
        }
        bornPanel.gameObject.SetActive(true);
    }

    void onFightInfo(JsonData msg)
    {
        int tx = (int)msg["data"]["x"];
        int ty = (int)msg["data"]["y"];
        int expire = (int)msg["data"]["expire"];

        // Only tiles inside the visible grid are updated; for other coordinates getFloorTran
        // returns null and the message is ignored.
        WorldFloor tileScript = getFloorTran(tx, ty);

        if (tileScript != null)
        {
            tileScript.showFight(Convert.ToInt32(expire));
        }
    }

    void onNotifyInfo(JsonData msg)
    {
        // Every field is optional: missing numbers read as 0, missing strings as empty and a
        // missing uids list as null, and the type value picks one branch below.
        IDictionary dataList = msg["data"] as IDictionary;
        int x = dataList.Contains("x") ? (int)msg["data"]["x"] : 0;
        int y = dataList.Contains("y") ? (int)msg["data"]["y"] : 0;
        int type = dataList.Contains("type") ? (int)msg["data"]["type"] : 0;
        int expire = dataList.Contains("expire") ? (int)msg["data"]["expire"] : 0;
        int done = dataList.Contains("done") ? (int)msg["data"]["done"] : 0;
        int taskid = dataList.Contains("taskid") ? (int)msg["data"]["taskid"] : 0;
        string uname = dataList.Contains("name") ? (string)msg["data"]["name"] : string.Empty;
        string uid = dataList.Contains("uid") ? (string)msg["data"]["uid"] : string.Empty;
        int undo = dataList.Contains("undo") ? (int)msg["data"]["undo"] : 0;
        JsonData uids = dataList.Contains("uids") ? msg["data"]["uids"] : null;

        if (type == 6)
        {
            // Types 6 and 1 share this pattern: while not done, the tile shows a countdown with
            // the expiry; once done, the marker is cleared only if no other war list task on the
            // same tile is still in state 2 or 4.
            if (done != 1)
            {
                WorldFloor tileScript = getFloorTran(x, y);
                if (tileScript != null)
                {
                    tileScript.showFarm(Convert.ToInt32(expire));
                }
            }
            else
            {
                bool flag = true;
                for (int i = 0; i < Data.worldWar.warList.Count; i++)
                {
                    WorldWarData.WarListInfo info = Data.worldWar.warList[i];
                    // Example: a finished task 5 at (3,4) while task 7 at (3,4) has state 2 leaves
                    // the marker in place; if task 7 has any other state, the marker is cleared.
                    if (info.x == x && info.y == y && info.taskid != taskid)
                    {
                        if (info.state == 2 || info.state == 4)
                        {
                            flag = false;
                        }
                    }
                }
                WorldFloor tileScript = getFloorTran(x, y);
                if (flag && tileScript != null)
                {
                    tileScript.clearCancel();
                }
            }
        }
        else if (type == 7)
        {
            // Type 7 turns the tile back into neutral ground, both on screen and in the cached
            // position data, by setting side to 0.
            WorldFloor tileScript = getFloorTran(x, y);
            if (tileScript != null)
            {
                tileScript.showPlace(0);
                tileScript.clearCity();
            }
            WorldWarData.PosInfo posInfo = Data.worldWar.getPosInfo(x, y);
            if (posInfo != null)
            {
                posInfo.side = 0;
            }
        }
        else if (type == 8)
        {
            WorldFloor tileScript = getFloorTran(x, y);
            if (tileScript != null)
            {
                if (done == 1)
                {
                    // Type 8: a finished build shows the fortress with no army count; otherwise a
                    // build countdown is shown and stored in showCD with prefix "2-".
                    tileScript.showFortress(uname, 0);
                }
                else
                {
                    tileScript.showBuild(Convert.ToInt32(expire));
                    if (tileScript.posInfo != null)
                    {
                        tileScript.posInfo.showCD = string.Format("2-{0}", expire);
                    }
                }
            }
        }
        else if (type == 9)
        {
            WorldFloor tileScript = getFloorTran(x, y);
            if (tileScript != null)
            {
                WorldWarData.PosInfo posInfo = Data.worldWar.getPosInfo(x, y);
                // Type 9 updates the fortress owner name only when the message carries one, then
                // redraws the fortress.
                if (!string.IsNullOrEmpty(uname))
                {
                    posInfo.city.uname = uname;
                }
                tileScript.showFortress(posInfo.city.uname, 0);
                tileScript.clearCancel();
            }
        }
        else if (type == 10)
        {
            WorldFloor tileScript = getFloorTran(x, y);
            if (tileScript != null)
            {
                WorldWarData.PosInfo posInfo = Data.worldWar.getPosInfo(x, y);
                // Type 10 changes the cached army count by one, down when undo is 1 and up
                // otherwise, then redraws the fortress with the new count.
                if (undo == 1)
                {
                    posInfo.armyNum--;
                }
                else
                {
                    posInfo.armyNum++;
                }
                if (!string.IsNullOrEmpty(uname))
                {
                    posInfo.city.uname = uname;
                }
                tileScript.showFortress(posInfo.city.uname, posInfo.armyNum);
                tileScript.clearCancel();
            }
        }
        else if (type == 1)
        {
            if (done != 1)
            {
                WorldFloor tileScript = getFloorTran(x, y);
                if (tileScript != null)
                {
                    tileScript.showFight(Convert.ToInt32(expire));
                }
            }
            else
            {
                bool flag = true;
                for (int i = 0; i < Data.worldWar.warList.Count; i++)
                {
                    WorldWarData.WarListInfo info = Data.worldWar.warList[i];
                    if (info.x == x && info.y == y && info.taskid != taskid)
                    {
                        if (info.state == 2 || info.state == 4)
                        {
                            flag = false;
                        }
                    }
                }
                WorldFloor tileScript = getFloorTran(x, y);
                if (flag && tileScript != null)
                {
                    tileScript.clearCancel();
                }
            }
        }
        else if (type == 16)
        {
            // Type 16 keeps defence markers in posInfo.def strings: a defended tile holds
            // "side|count", each of its eight neighbours holds a single part such as "-1", and an
            // empty string means no marker. defPosList gathers tiles whose marker may need
            // clearing at the end.
            List<WorldWarData.PosInfo> defPosList = new List<WorldWarData.PosInfo>();
            WorldWarData.PosInfo cityInfo = Data.worldWar.getPosInfo(x, y);
            // With no def yet, the tile starts at count 1 with "1" for the player's own tile or
            // own uid, "2" for an ally and "3" otherwise.
            if (string.IsNullOrEmpty(cityInfo.def))
            {
                string defSide = "3";
                if (cityInfo.side == WorldWarData.SIDE_SELF || uid == Data.role.uid)
                {
                    defSide = "1";
                }
                else if (cityInfo.side == WorldWarData.SIDE_ALLY)
                {
                    defSide = "2";
                }
                cityInfo.def = defSide + "|1";

                Data.worldWar.savePosInfo(x, y, cityInfo);
            }
            else
            {
                string[] defInfo = StringUtil.Split(cityInfo.def, "|");
                if (defInfo.Length == 1)
                {
                    string defSide = "3";
                    if (cityInfo.side == WorldWarData.SIDE_SELF || uid == Data.role.uid)
                    {
                        defSide = "1";
                    }
                    else if (cityInfo.side == WorldWarData.SIDE_ALLY)
                    {
                        defSide = "2";
                    }
                    cityInfo.def = defSide + "|1";

                    Data.worldWar.savePosInfo(x, y, cityInfo);
                }
                else
                {
                    // Example: def "2|3" with undo 1 becomes count 2; with any other undo it
                    // becomes count 4.
                    int defList = Convert.ToInt32(defInfo[1]);
                    if (undo == 1)
                    {
                        defList--;
                    }
                    else
                    {
                        defList++;
                    }
                    // When the count drops to 0 the tile keeps "-1" for now and is queued for the
                    // final clearing pass.
                    if (defList == 0)
                    {
                        cityInfo.def = "-1";
                        defPosList.Add(cityInfo);
                    }
                    else
                    {
                        // The prefix is "1" when the message uid is the player or the player's uid
                        // is in the uids list, and "2" otherwise.
                        if (uid == Data.role.uid)
                        {
                            cityInfo.def = "1|" + defList;
                        }
                        else
                        {
                            bool isAlliance = false;
                            if (uids != null)
                            {
                                for (int i = 0; i < uids.Count; i++)
                                {
                                    if (uids[i].ToString() == Data.role.uid)
                                    {
                                        isAlliance = true;
                                        break;
                                    }
                                }
                            }
                            if (isAlliance)
                            {
                                cityInfo.def = "1|" + defList;
                            }
                            else
                            {
                                cityInfo.def = "2|" + defList;
                            }
                        }
                    }
                }
            }
            var tileScript = getFloorTran(x, y);
            if (tileScript != null)
            {
                tileScript.showDef(cityInfo.def);
            }

            List<WorldWarData.PosInfo> propPosList = null;
            // Walks the eight neighbours of the defended tile; the centre is skipped by the tx/ty
            // test, and neighbours with no cached data are left alone.
            for (int tx = -1; tx <= 1; tx++)
            {
                for (int ty = -1; ty <= 1; ty++)
                {
                    int FBX = cityInfo.pos.x + tx;
                    int FBY = cityInfo.pos.y + ty;
                    WorldWarData.PosInfo fbInfo = Data.worldWar.getPosInfo(FBX, FBY);
                    if (tx != 0 || ty != 0)
                    {
                        string side = StringUtil.Split(cityInfo.def, "|")[0];
                        if (fbInfo != null)
                        {
                            // When removing a defence, a neighbour that is itself a defended tile
                            // (two parts) adds its 3x3 block to propPosList as still covered. A
                            // single-part neighbour gets "-" plus the centre side and is queued
                            // only if none of its own neighbours is a defended tile.
                            if (undo == 1)
                            {
                                if (!string.IsNullOrEmpty(fbInfo.def))
                                {
                                    string[] fbDefInfo = StringUtil.Split(fbInfo.def, "|");
                                    if (fbDefInfo.Length > 1)
                                    {
                                        propPosList = getRoundDef(propPosList, fbInfo.pos.x, fbInfo.pos.y);
                                    }
                                    else
                                    {
                                        fbInfo.def = "-" + side;
                                        if (ckeckRoundDef(FBX, FBY))
                                        {
                                            defPosList.Add(fbInfo);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When adding a defence, enemy-side neighbours are skipped; the
                                // others get "-1", "-2" or "-3" from the centre's side, but only
                                // if they are not defended tiles themselves, which keeps their
                                // "side|count".
                                string fbFlag = "-3";
                                if (fbInfo.side == WorldWarData.SIDE_ENEMY)
                                {
                                    continue;
                                }
                                if (side == WorldWarData.SIDE_SELF.ToString())
                                {
                                    fbFlag = "-1";
                                }
                                else if (side == WorldWarData.SIDE_ALLY.ToString())
                                {
                                    fbFlag = "-2";
                                }
                                bool flag = true;
                                if (!string.IsNullOrEmpty(fbInfo.def))
                                {
                                    flag = StringUtil.Split(fbInfo.def, "|").Length == 1;
                                }
                                if (flag)
                                {
                                    fbInfo.def = fbFlag;
                                }
                            }
                            tileScript = getFloorTran(FBX, FBY);
                            if (tileScript != null)
                            {
                                tileScript.showDef(fbInfo.def);
                            }
                        }
                    }
                }
            }

            // Clears each queued marker unless the tile is in propPosList. Example: after (10,10)
            // drops to 0, if its neighbour (11,10) holds "1|2", then (10,10) lies in the 3x3 block
            // of (11,10) and keeps "-1" instead of becoming empty.
            for (int i = 0; i < defPosList.Count; i++)
            {
                if (propPosList == null)
                {
                    defPosList[i].def = string.Empty;
                }
                else
                {
                    bool flag = true;
                    for (int j = 0; j < propPosList.Count; j++)
                    {
                        WorldWarData.MarkInfo fbInfo = defPosList[i].pos;
                        if (propPosList[j].pos.x == fbInfo.x && propPosList[j].pos.y == fbInfo.y)
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        defPosList[i].def = string.Empty;
                    }
                }
                tileScript = getFloorTran(defPosList[i].pos.x, defPosList[i].pos.y);
                if (tileScript != null)
                {
                    tileScript.showDef(defPosList[i].def);
                }
            }
        }
    }

    /// <summary>
    /// Adds every cached tile of the 3x3 block around (px, py), centre included, to pList. A null
    /// list is created here so the first call can pass null, and overlapping blocks can add the
    /// same tile twice.
    /// </summary>
    List<WorldWarData.PosInfo> getRoundDef(List<WorldWarData.PosInfo> pList, int px, int py)
    {
        if (pList == null)
        {
            pList = new List<WorldWarData.PosInfo>();
        }
        for (int tx = -1; tx <= 1; tx++)
        {
            for (int ty = -1; ty <= 1; ty++)
            {
                int FBX = px + tx;
                int FBY = py + ty;
                WorldWarData.PosInfo fbInfo = Data.worldWar.getPosInfo(FBX, FBY);
                if (fbInfo != null)
                {
                    pList.Add(fbInfo);
                }
            }
        }
        return pList;
    }

    /// <summary>
    /// Returns true when none of the eight neighbours of (px, py) holds a two-part defence string,
    /// meaning no other defended tile still covers this one.
    /// </summary>
    bool ckeckRoundDef(int px, int py)
    {
        for (int tx = -1; tx <= 1; tx++)
        {
            for (int ty = -1; ty <= 1; ty++)
            {
                if (tx != 0 || ty != 0)
                {
                    int FBX = px + tx;
                    int FBY = py + ty;
                    WorldWarData.PosInfo fbInfo = Data.worldWar.getPosInfo(FBX, FBY);
                    if (fbInfo != null && !string.IsNullOrEmpty(fbInfo.def) && StringUtil.Split(fbInfo.def, "|").Length > 1)
                    {
                        return false;
                    }
                }
            }
        }

        return true;
    }

    void onFortressInfo(JsonData msg)
    {
        // Stores the fortress data before the panel is shown, so the panel opens with the new
        // data.
        Data.worldWar.initFortressInfo(msg["data"]);

        main.showWow3FortPanel(fortressPanel);
    }

    void onGiveUpInfo(JsonData msg)
    {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        int type = (int)msg["data"]["type"];
        int expire = (int)msg["data"]["expire"];

        // Type 1 starts the give-up countdown on the tile; any other type clears it. Both cases
        // then store the expiry in showCD with prefix "1-".
        if (type == 1)
        {
            if (getFloorTran(x, y) != null)
            {
                getFloorTran(x, y).showCancel(expire);
            }
        }
        else
        {
            if (getFloorTran(x, y) != null)
            {
                getFloorTran(x, y).clearCancel();
            }
        }

        WorldWarData.PosInfo info = Data.worldWar.getPosInfo(x, y);
        // The showCD update is skipped for positions with no cached data; the tile display above
        // has already been changed.
        if (info == null)
        {
            return;
        }
        info.pos = new WorldWarData.MarkInfo { x = x, y = y };
        info.showCD = string.Format("1-{0}", expire);
        Data.worldWar.savePosInfo(x, y, info);
    }

    void onMarkInfo(JsonData msg)
    {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        int type = (int)msg["data"]["type"];
        string name = msg["data"]["name"].ToString();
        int op = (int)msg["data"]["op"];

        // An op of 1 adds or replaces the mark stored under "x|y"; any other op removes it and
        // refreshes the position detail panel if it is open.
        if (op == 1)
        {
            Data.worldWar.markList[x + "|" + y] = new WorldWarData.MarkInfo { x = x, y = y, type = type, name = name };

            if (getFloorTran(x, y) != null)
            {
                getFloorTran(x, y).showSign();
            }
        }
        else
        {
            Data.worldWar.markList.Remove(x + "|" + y);

            if (warPanel.posDetail.activeSelf)
            {
                warPanel.showPosDetail();
            }

            if (getFloorTran(x, y) != null)
            {
                getFloorTran(x, y).clearSign();
            }
        }
    }

    void onMarkListInfo(JsonData msg)
    {
        Data.worldWar.initMarkList(msg["data"]);

        // After the list is rebuilt, each mark on a visible tile is drawn again; Unity's bool
        // conversion on floor skips tiles outside the grid.
        Dictionary<string, WorldWarData.MarkInfo>.Enumerator enumerator = Data.worldWar.markList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            WorldFloor floor = getFloorTran(enumerator.Current.Value.x, enumerator.Current.Value.y);
            if (floor)
            {
                floor.checkMark(enumerator.Current.Value.x, enumerator.Current.Value.y);
            }
        }
        enumerator.Dispose();
    }

    void onOccupiedInfo(JsonData msg)
    {
        string uid = (string)msg["data"]["uid"];
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        string alliance = (string)msg["data"]["alliance"];
        string type = (string)msg["data"]["type"];

        bool me = uid == Data.role.uid;
        // An empty alliance string never counts as allied, so players without an alliance are not
        // drawn as allies of each other.
        bool ally = !string.IsNullOrEmpty(alliance) && alliance == Data.role.alliance_id;

        var tileInfo = getFloorTran(x, y);

        // A new PosInfo replaces whatever was cached for the tile, so only uid, pos, side and
        // protect are set; other fields keep their defaults.
        WorldWarData.PosInfo posInfo = new WorldWarData.PosInfo();
        posInfo.uid = uid;
        posInfo.pos = new WorldWarData.MarkInfo { x = x, y = y };

        int side = WorldWarData.SIDE_ENEMY;
        if (me)
        {
            side = WorldWarData.SIDE_SELF;
        }
        else if (ally)
        {
            side = WorldWarData.SIDE_ALLY;
        }

        posInfo.side = side;

        setting_info settingInfo = (setting_info)Cache.SettingInfo["wow_land_change_cd"];
        // The protection end time is the local time plus the "wow_land_change_cd" setting; for
        // example local time 1000 and a setting of 300 give 1300.
        posInfo.protect = Convert.ToInt32(settingInfo.value) + Data.role.local_time;

        if (tileInfo != null)
        {
            if (type == "7")
            {
                tileInfo.clearCity();
            }
            tileInfo.showPlace(side);
            tileInfo.showProtect(posInfo.protect);
        }

        Data.worldWar.savePosInfo(x, y, posInfo);

    }

    void onFinishInfo(JsonData msg)
    {

    }

    int searchMap(int posX, int posY)
    {
        // Coordinates outside 0 to 999 return 10 without reading the array. Example: (5, 2) reads
        // index 2 * 1000 + 5 = 2005.
        if (posX < 0 || posY < 0 || posX >= 1000 || posY >= 1000)
        {
            return 10;
        }

        byte value = mapBytes[posY * 1000 + posX];
        return value;
    }

    public void onTileInfo(JsonData msg)
    {
        // Reply to the WorldWar_tile request sent on a tile tap or by resetMap; the menu and
        // select marker are attached to that tile, and warPanel gets its position and guard list.
        WorldWarData.TileInfo tileInfo = Data.worldWar.json2info<WorldWarData.TileInfo>(msg["data"]);

        WorldFloor floor = getFloorTran(tileInfo.x, tileInfo.y);
        showMenu(floor, tileInfo);
        showSelect(floor.transform);

        warPanel.warListPos = new Vector2(tileInfo.x, tileInfo.y);
        warPanel.showBackItems(tileInfo.guard_list);
    }

    void onAttackInfo(JsonData msg)
    {
    }

    void OnDestroy()
    {
        // Releases WorldFloor's static pool together with the map.
        WorldFloor.ClearPool();
    }

    void onIdleInfo(JsonData msg)
    {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        int num = (int)msg["data"]["num"];

        WorldFloor floor = getFloorTran(x, y);

        if (floor != null)
        {
            floor.clearRes(num);
        }
    }

    void onMoveInfo(JsonData msg)
    {
        // A city moved from (fx, fy) to (tx, ty): it is drawn on the target tile and removed from
        // the source tile, and each step runs only if that tile is visible.
        WorldWarData.moveInfo moveInfo = Data.worldWar.json2info<WorldWarData.moveInfo>(msg["data"]);

        WorldFloor floor = getFloorTran(moveInfo.tx, moveInfo.ty);
        if (floor != null)
        {
            floor.showCity(moveInfo);
            // For the player's own city, the stored position and selfTran follow the move, so
            // getRealPos and the distance arrow use the new tile.
            if (moveInfo.uid == Data.role.uid)
            {
                Data.worldWar.selfPos = new WorldWarData.Pos(moveInfo.tx, moveInfo.ty);
                selfTran.localPosition = floor.transform.localPosition;
            }
        }
        floor = getFloorTran(moveInfo.fx, moveInfo.fy);
        if (floor)
        {
            floor.clearCity();
        }

        moveMap(cityPos);

        // Asks the server to load the area around the new position; the reply goes through
        // onLoadInfo.
        msg = new JsonData();
        msg["x"] = moveInfo.tx;
        msg["y"] = moveInfo.ty;
        Socket.Send(CMD.WorldWar_load, msg);
    }

    void onHoldInfo(JsonData msg)
    {
        int x = (int)msg["data"]["x"];
        int y = (int)msg["data"]["y"];
        string uid = msg["data"]["uid"].ToString();
        string allianceId = msg["data"]["union_id"].ToString();

        WorldFloor floor = getFloorTran(x, y);

        if (floor != null)
        {
        }
    }

    void onPathClsInfo(JsonData msg)
    {
        int id = (int)msg["data"]["id"];
        clearLine(id);
    }

    void onCollectInfo(JsonData msg)
    {
        WorldWarData.LineInfo info = Data.worldWar.json2info<WorldWarData.LineInfo>(msg["data"]);
        // Overwrites any stored line with this id, then draws it. createLine leaves an id that is
        // already drawn unchanged, so a repeated message does not redraw it.
        Data.worldWar.lineList[info.id] = info;

        moveTo(info, getRealPos(info.fx, info.fy), getRealPos(info.tx, info.ty));
    }

    void onLoadInfo(JsonData msg)
    {
        // Reloads the data, redraws every visible tile, re-syncs the march lines and drops cached
        // areas that are no longer near the view centre.
        Data.worldWar.initData(msg["data"]);
        Data.worldWar.initInfo();

        updateMap();
        checkAreaData();
    }

    void onWorldInfo(JsonData msg)
    {
        Data.worldWar.initData(msg["data"]);
        Data.worldWar.initInfo();

        // The alliance id is copied into the role data because the line colouring and
        // onOccupiedInfo compare against Data.role.alliance_id.
        Data.role.alliance_id = Data.worldWar.alliance_id;
        Data.worldWar.initLoginInfo(msg["data"]["login"]);
        // A position of (0, 0) means the player has no birth place yet, so the born panel opens
        // and the map is not built.
        if (Data.worldWar.x == 0 && Data.worldWar.y == 0)
        {
            if (bornPanel == null)
            {
                bornPanel = ToolKit.loadPrefab<Wow3BornPanel>("panles/Wow3BornPanel", transform.parent, "Wow3BornPanel");
            }
            bornPanel.gameObject.SetActive(true);
        }
        else
        {
            Socket.Send(CMD.WorldWar_warlist);

            createMap();
        }
        // The mark list is requested only once, while it has never been loaded.
        if (Data.worldWar.markList == null)
        {
            Socket.Send(CMD.WorldWar_getMarkList);
        }

        warPanel.showLicence(0);
    }

    void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public BaseAvatar createArmy(Vector2 pos)
    {
        // The avatar comes from the pool and is parented to group so it scrolls with the tiles;
        // its run tip stays hidden until lookTarget shows it.
        Transform t = pool.Spawn(avatarPrefab.transform);
        t.gameObject.SetActive(true);
        t.parent = group.transform;
        t.transform.localPosition = pos;
        t.transform.localScale = Vector2.one;
        t.transform.FindChild("runTip").gameObject.SetActive(false);

        IndexPanel.RegistUIButton(t.gameObject, lookTarget);

        return t.GetComponent<BaseAvatar>();
    }

    public void lookArmy(int id)
    {
        // The id must belong to a drawn line, because indexing armyList with a missing id throws.
        lookTarget(armyList[id].gameObject);
    }

    void lookTarget(GameObject go)
    {
        hideSelcet();
        group.transform.DOKill();

        // pos is the group position that puts the avatar at the view centre; pos1 does the same
        // for the second anchor, which is the destination of the march.
        Vector3 pos = middelTran.localPosition - go.transform.localPosition;
        pos = group.transform.localPosition + pos;

        // The avatar's name is its line id, set in createLine, and the id is used to find its
        // anchors and line data.
        int name = Convert.ToInt32(go.name);

        List<Transform> addLine = lineObjList[name];

        Vector3 pos1 = middelTran.localPosition - addLine[1].localPosition;
        pos1 = group.transform.localPosition + pos1;

        WorldWarData.LineInfo lineInfo;
        Data.worldWar.lineList.TryGetValue(name, out lineInfo);
        if (lineInfo != null)
        {
            // Example: start 1000 and run time 300 give end 1300; at local time 1100 there are 200
            // seconds left, so the view follows the army to its target over 200 seconds.
            int end_time = lineInfo.start_time + lineInfo.run_time;
            int restTime = end_time - Data.role.local_time;

            moveMap(pos, pos1, restTime);

            runTip = go.transform.FindChild("runTip").gameObject;
            runTip.SetActive(true);
            runTime = go.transform.FindChild("runTip/timeTxt").GetComponent<UILabel>();
            showRunTime(restTime);
        }

        // The detail shown prefers the war list entry for this id and falls back to the raw line
        // info.
        if (Data.worldWar.getWarListInfo(name) != null)
        {
            warPanel.showBackItem(Data.worldWar.getWarListInfo(name));
        }
        else
        {
            warPanel.showBackItem(lineInfo);
        }
    }

    void showRunTime(int restTime)
    {
        // lookTarget calls hideSelcet first, which cancels any previous InvokeRepeating, so only
        // one countdown runs at a time.
        runRestTime = restTime;
        runTime.text = StringUtil.timeFormat(runRestTime);
        InvokeRepeating("showRunTimeInvoke", 1f, 1f);
    }

    void showRunTimeInvoke()
    {
        runRestTime--;
        runTime.text = StringUtil.timeFormat(runRestTime);
    }

    void cancelRunTime()
    {
        // Does nothing until lookTarget has shown a run tip at least once.
        if (!runTip) return;
        runTip.SetActive(false);
        CancelInvoke("showRunTimeInvoke");
    }

    public void moveTo(WorldWarData.LineInfo info, Vector2 fromTan, Vector2 toTan)
    {
        Color color;
        ColorUtility.TryParseHtmlString("#FF9900", out color);
        createLine(info, color, fromTan, toTan);
    }

    void createLine(WorldWarData.LineInfo info, Color color, params Vector2[] tranList)
    {
        // A march needs at least a start and an end point.
        if (tranList.Length < 2)
        {
            return;
        }

        List<Vector3> posList = new List<Vector3>();

        List<Transform> addLine = new List<Transform>();

        // Each point gets an empty anchor child named "id_i"; lookTarget and the army tween use
        // these anchors.
        for (int i = 0; i < tranList.Length; i++)
        {
            GameObject go = NGUITools.AddChild(group);
            go.name = info.id + "_" + i;
            go.transform.localPosition = tranList[i];
            addLine.Add(go.transform);
            posList.Add(go.transform.localPosition);
        }

        // The end point used for the arrow, army start and flag is lowered by 20 units; the anchor
        // itself keeps the original position.
        posList[posList.Count - 1] += new Vector3(0, -20);

        if (!lineList.ContainsKey(info.id))
        {
            GameObject line = NGUITools.AddChild(group, linePrefab.gameObject);
            line.SetActive(true);
            UISprite sp = line.GetComponent<UISprite>();

            lineList.Add(info.id, line.GetComponent<UISprite>());
            lineObjList.Add(info.id, addLine);

            int end_time = info.start_time + info.run_time;
            int restTime = end_time - Data.role.local_time;

            float dis = Vector3.Distance(posList[0], posList[posList.Count - 1]);
            // The arrow length is rounded down to a multiple of 23, for example a distance of 100
            // gives 100 - 8 = 92.
            sp.height = (int)(dis - dis % 23);

            sp.transform.localPosition = posList[0];
            // Marches by the player or by the player's alliance get the blue arrow and all others
            // the red one.
            if (info.uid == Data.role.uid || info.alliance_id == Data.role.alliance_id)
            {
                sp.spriteName = "blue-arrow";
            }
            else
            {
                sp.spriteName = "red-arrow";
            }

            // Turns the arrow sprite so it points along the march. Example: from (0,0) to (100,0)
            // the slope gives 0 degrees, and because the start is left of the end, 90 is taken
            // away for -90.
            float angle = Mathf.Rad2Deg * Mathf.Atan((posList[0].y - posList[posList.Count - 1].y) / (posList[0].x - posList[posList.Count - 1].x));
            angle = posList[0].x - posList[posList.Count - 1].x < 0 ? angle - 90 : angle + 90;
            sp.transform.localRotation = Quaternion.Euler(0, 0, angle);

            // A march that is already overdue is drawn as arrived, with its army at the end point.
            if (restTime < 0)
            {
                restTime = 0;
            }

            // The army starts at the fraction of the path already covered. Example: run time 300
            // with 200 seconds left puts it 1/3 of the way along, then it moves at a steady speed
            // to the end anchor in the remaining 200 seconds.
            float endPos = 1 - ((float)restTime / (float)info.run_time);
            Vector3 ve = Vector3.Lerp(posList[0], posList[posList.Count - 1], endPos);
            BaseAvatar army = createArmy(ve);
            army.show("zhongjiaqishi");
            army.name = info.id + string.Empty;
            army.changeDirect = posList[0].x > posList[posList.Count - 1].x ? BaseAvatar.Direct.UP : BaseAvatar.Direct.DOWN;
            army.transform.DOLocalMove(addLine[posList.Count - 1].localPosition, restTime).SetEase(Ease.Linear);

            armyList.Add(info.id, army);

            GameObject flag = NGUITools.AddChild(group, flagPrefab.gameObject);
            flag.SetActive(true);
            flag.transform.localPosition = posList[posList.Count - 1];
            flagList.Add(info.id, flag);
        }
        else
        {
            // The line is already drawn, so the anchors made above are destroyed to avoid orphan
            // children; the existing sprite, army and flag stay.
            for (int i = 0; i < addLine.Count; i++)
            {
                UnityEngine.Object.Destroy(addLine[i].gameObject);
            }

            posList.Clear();
        }
    }

    Vector3 getBetweenPoint(Vector3 start, Vector3 end, float distance)
    {
        // Returns the point at the given distance from start towards end; when start equals end
        // the normalized direction is zero, so start is returned.
        Vector3 direction = (end - start).normalized;

        return direction * distance + start;
    }

    Vector3 changePos(float vx, float vy)
    {
        Camera cam = NGUITools.FindCameraForLayer(gameObject.layer);
        // Converts a world position to screen pixels using the NGUI camera that renders this
        // object's layer.
        Vector3 pointPos = cam.WorldToScreenPoint(new Vector3(vx, vy));
        return pointPos;
    }

    void OnDragEnd(GameObject go)
    {
        // Once a drag ends, tile recycling stops and any missing nearby areas are requested.
        isCheck = false;
        checkMapStatic();
    }

    void OnDragStart(GameObject go)
    {
        // Starting a drag hides the selection, menu and info panels and stops any running pan
        // tween, so the tween does not fight the drag.
        isCheck = true;
        hideSelcet();
        hideWarInfo();
        group.transform.DOKill();
    }

    public string getSkipArea(int px, int py)
    {
        string info = string.Empty;

        int width = 10;
        int height = 10;

        // Samples four points, the centre plus or minus 5 on each axis; for example (50, 60)
        // samples (45,55), (45,65), (55,55) and (55,65). Areas for which checkMapData returns 0 go
        // into the comma-terminated skip string, and any other result sets needGet.
        for (int i = px - width / 2; i <= px + width / 2; i += width)
        {
            for (int j = py - height / 2; j <= py + height / 2; j += height)
            {
                WorldWarData.Pos pos = Data.worldWar.transformPointToArea(i, j);
                if (Data.worldWar.checkMapData(pos.x + "|" + pos.y) == 0)
                {
                    info = info + pos.x + "|" + pos.y + ",";
                }
                else
                {
                    needGet = true;
                }
            }
        }
        return info;
    }

    void checkAreaData()
    {
        // Uses the same four samples around the view centre as getSkipArea, then drops every
        // cached map event area that is not one of them.
        int px = (wHalf + nowX);
        int py = (hHalf + nowY);
        ArrayList pointArray = new ArrayList();
        int pointCount = 0;
        int width = 10;
        int height = 10;
        for (int i = px - width / 2; i <= px + width / 2; i += width)
        {
            for (int j = py - height / 2; j <= py + height / 2; j += height)
            {
                WorldWarData.Pos pos = Data.worldWar.transformPointToArea(i, j);
                pointArray.Add(pos.x + "|" + pos.y);
                pointCount++;
            }
        }
        Dictionary<string, WorldWarData.PosList>.Enumerator enumerator1 = Data.worldWar.mapEventList.GetEnumerator();

        List<string> deleteArray = new List<string>();

        while (enumerator1.MoveNext())
        {
            if (pointArray.IndexOf(enumerator1.Current.Key) == -1)
            {
                deleteArray.Add(enumerator1.Current.Key);
            }
        }
        // Keys are collected first and removed afterwards, because removing from a Dictionary
        // while it is being enumerated throws.
        for (int i = 0; i < deleteArray.Count; i++)
        {
            Data.worldWar.mapEventList.Remove(deleteArray[i]);
        }
    }

    Dictionary<string, WorldWarData.PosInfo> getPointList(WorldWarData.MapStatcList area)
    {
        Dictionary<string, WorldWarData.PosInfo> point = new Dictionary<string, WorldWarData.PosInfo>();
        // Returns an empty dictionary when the area has no grid. Otherwise each cell becomes a
        // PosInfo keyed by world "x|y", and the cell indices are passed to transformTileToPoint
        // counted from 1.
        if (area.Map == null)
        {
            return point;
        }
        int xL = area.Map.GetLength(0);
        int yL = area.Map.GetLength(1);
        for (int i = 0; i < xL; i++)
        {
            for (int j = 0; j < yL; j++)
            {
                WorldWarData.PosInfo info = new WorldWarData.PosInfo();
                WorldWarData.MarkInfo key = Data.worldWar.transformTileToPoint(area.key, new WorldWarData.Pos(i + 1, j + 1));
                info.pos = key;
                info.type = area.Map[i, j];
                point.Add(key.x + "|" + key.y, info);
            }
        }
        return point;
    }

    void createMap()
    {
        // The group starts at (0, 860); both initPos and cityPos take this value, so the player's
        // tile begins at the view centre.
        initPos = new Vector3(0f, 860f, 0f);
        cityPos = initPos;

        initX = Data.worldWar.x;
        initY = Data.worldWar.y;

        group.transform.localPosition = initPos;

        int c = createMax;
        int idx = 0;
        while (c > 0)
        {
            // Fills the grid row by row. Example: at position (100, 200), idx 20 gives xNum 2 and
            // yNum 1, so the tile is (93, 192), placed at (75, -154.5).
            int xNum = idx % wCount;
            int yNum = idx / wCount;

            int px = Data.worldWar.x - wHalf + xNum;
            int py = Data.worldWar.y - hHalf + yNum;

            Vector3 pos = new Vector3(floorWidth * -yNum + gapWidth * xNum + yNum * gapWidth, -xNum * gapHeight / 2 - yNum * gapHeight / 2, 0);
            GameObject inst = NGUITools.AddChild(group, floorPrefab.gameObject);
            inst.SetActive(true);
            inst.transform.localPosition = pos;
            inst.name = px + "|" + py;
            floorList.Add(inst.name, inst.transform);

            WorldFloor floor = inst.GetComponent<WorldFloor>();
            floor.showFloor(Data.worldWar.getPosInfo(px, py), searchMap(px, py), px, py);

            // A tap reads the tile's current coordinates from its name, which changeMap keeps up
            // to date, and asks the server for that tile; onTileInfo then shows the menu.
            IndexPanel.RegistUIButton(inst, (GameObject go) =>
            {
                showSelect(inst.transform);
                warPanel.infoItemPanel.SetActive(false);
                WorldWarData.Pos pos1 = Data.worldWar.toPoint(go.name);
                JsonData msg = new JsonData();
                msg["x"] = pos1.x;
                msg["y"] = pos1.y;
                Socket.Send(CMD.WorldWar_tile, msg);
            });
            UIEventListener.Get(inst).onDragStart = OnDragStart;
            UIEventListener.Get(inst).onDragEnd = OnDragEnd;

            inst.transform.localScale = Vector3.one;
            idx++;
            c--;
        }

        // After the build, nowX and nowY are the lowest coordinates in the grid, and changeX and
        // changeY keep them as the fixed origin for later recycling.
        nowX = Data.worldWar.x - wHalf;
        nowY = Data.worldWar.y - hHalf;

        changeX = nowX;
        changeY = nowY;

        middelTran = floorList[(wHalf + nowX) + "|" + (hHalf + nowY)];

        // selfTran marks the player's tile inside group so getRealPos and the distance arrow can
        // measure from it.
        selfTran = NGUITools.AddChild(group).transform;
        selfTran.localPosition = middelTran.localPosition;
        selfTran.name = "selfPos";

        // Draws every march already known from the loaded data.
        Dictionary<int, WorldWarData.LineInfo>.Enumerator lineEnumerator = Data.worldWar.lineList.GetEnumerator();

        while (lineEnumerator.MoveNext())
        {
            WorldWarData.LineInfo lineInfo = lineEnumerator.Current.Value;

            moveTo(lineInfo, getRealPos(lineInfo.fx, lineInfo.fy), getRealPos(lineInfo.tx, lineInfo.ty));
        }
        lineEnumerator.Dispose();
    }

    void moveMap(Vector2 pos)
    {
        // isCheck stays true during the tween so tiles are recycled as the group moves.
        isCheck = true;
        group.transform.DOKill();

        // Jumps of 5000 units or more are applied at once instead of tweened, and both paths end
        // in resetMap.
        if (Vector2.Distance(group.transform.localPosition, pos) < 5000)
        {
            group.transform.DOLocalMove(pos, 0.5f).OnComplete(resetMap).SetEase(Ease.Linear);
        }
        else
        {
            group.transform.localPosition = pos;
            resetMap();
        }
    }

    void resetMap()
    {
        // After a pan the grid is brought in line with the final position and missing areas are
        // requested before any pending showPos target is handled.
        isCheck = false;
        checkMap();
        checkMapStatic();

        if (movePosX != -1)
        {
            hideSelcet();
            // With the info panel open, only the select marker moves to the target tile; otherwise
            // the tile is requested from the server and onTileInfo shows its menu.
            if (warPanel.infoItemPanel.activeSelf)
            {
                showSelect(getFloorTran(movePosX, movePosY).transform);
            }
            else
            {
                JsonData msg = new JsonData();
                msg["x"] = movePosX;
                msg["y"] = movePosY;
                Socket.Send(CMD.WorldWar_tile, msg);
            }

            movePosX = -1;
            movePosY = -1;
        }
    }

    void moveMap(Vector2 fromPos, Vector2 toPos, float time)
    {
        isCheck = true;
        // Snaps to fromPos in 0.1 seconds, then follows to toPos over the given time at a steady
        // speed; tile recycling runs the whole time because isCheck stays set.
        group.transform.DOLocalMove(fromPos, 0.1f).OnComplete(delegate
        {
            group.transform.DOLocalMove(toPos, time).OnComplete(delegate
            {
                isCheck = false;
                checkMap();
                checkMapStatic();
            }).SetEase(Ease.Linear);
        });
    }

    void updateMap()
    {
        // Redraws every visible tile from the current data, reading its coordinates back from its
        // name.
        Dictionary<string, Transform>.Enumerator floorEnumerator = floorList.GetEnumerator();
        while (floorEnumerator.MoveNext())
        {
            WorldFloor script = floorEnumerator.Current.Value.GetComponent<WorldFloor>();
            WorldWarData.Pos pos = Data.worldWar.toPoint(script.gameObject.name);
            script.showFloor(Data.worldWar.getPosInfo(pos.x, pos.y), searchMap(pos.x, pos.y), pos.x, pos.y);
        }
        floorEnumerator.Dispose();

        // First removes drawn lines whose id is gone from the data, then draws any new ones;
        // createLine leaves lines that are already drawn unchanged.
        checkAllLine();

        Dictionary<int, WorldWarData.LineInfo>.Enumerator lineEnumerator = Data.worldWar.lineList.GetEnumerator();
        while (lineEnumerator.MoveNext())
        {
            WorldWarData.LineInfo lineInfo = lineEnumerator.Current.Value;

            Vector2 first = getRealPos(lineInfo.fx, lineInfo.fy);
            Vector2 end = getRealPos(lineInfo.tx, lineInfo.ty);

            // A line is skipped only when both end points come out as the zero vector.
            if (first != Vector2.zero || end != Vector2.zero)
            {
                moveTo(lineInfo, first, end);
            }
        }
        lineEnumerator.Dispose();
    }

    void checkMap()
    {
        // Drift from initPos is rounded to whole tiles: 150 units per step on x and 103 on y.
        // Example: a drag of 160 to the right gives xn = 1, so changeMap(1, 0) recycles one column
        // and one row.
        Vector3 pos = group.transform.localPosition - initPos;

        int xn = Mathf.RoundToInt(pos.x / floorWidth);
        int yn = Mathf.RoundToInt(pos.y / gapHeight);

        // The x and y steps are passed to changeMap separately, so each call handles only one
        // direction.
        if (xn != 0)
        {
            changeMap(xn, 0);
        }

        if (yn != 0)
        {
            changeMap(0, yn);
        }

        middelTran = floorList[(wHalf + nowX) + "|" + (hHalf + nowY)];
    }

    void changeMap(int cx, int cy)
    {
        int dX = 0;
        int dY = 0;

        // A screen step on x moves both world axes: with cx = 1, dX is -1 and dY is 1, and
        // initPos.x moves 150 units to match the group.
        if (cx != 0)
        {
            dX += -cx;
            dY += cx;
            initPos.x += -dX * floorWidth;
        }

        // A screen step on y adds cy to both dX and dY, and initPos.y moves by cy times 103.
        if (cy != 0)
        {
            dX += cy;
            dY += cy;
            initPos.y += dY * gapHeight;
        }

        Data.worldWar.x += dX;
        Data.worldWar.y -= dY;

        // Moves |dX| columns from one edge of the grid to the other. For dX > 0 the lowest columns
        // become columns wCount + nowX + i; for dX < 0 the highest become nowX - 1 - i. The
        // floorList key and name change together, and each moved tile is redrawn for its new
        // coordinate.
        for (int i = 0; i < Mathf.Abs(dX); i++)
        {
            for (int j = nowY; j < hCount + nowY; j++)
            {
                int xPos;
                int xInitPos;
                int tX;
                int changeXInit;

                Transform tran;
                if (dX > 0)
                {
                    xPos = nowX - 1 + i;
                    xInitPos = xPos + 1;
                    changeXInit = wCount + nowX + i;

                    tran = floorList[(xInitPos) + "|" + j];
                    floorList.Remove(tran.name);
                    tran.name = changeXInit + "|" + j;
                    // In both branches xPos ends up as changeXInit - changeX, the column's offset
                    // from the createMap origin, so the tile is placed where createMap would have
                    // put that column.
                    xPos = xPos - (changeX - wCount - 1);
                }
                else
                {
                    xPos = wCount + nowX - i;
                    xInitPos = xPos - 1;
                    changeXInit = nowX - 1 - i;

                    tran = floorList[(xInitPos) + "|" + j];
                    floorList.Remove(tran.name);
                    tran.name = changeXInit + "|" + j;
                    xPos = changeXInit - changeX;
                }
                floorList[tran.name] = tran;

                tX = j - changeY;
                tran.localPosition = new Vector3(floorWidth * -tX + gapWidth * xPos + tX * gapWidth, -xPos * gapHeight / 2 - tX * gapHeight / 2, 0);

                WorldFloor script = tran.GetComponent<WorldFloor>();
                script.showFloor(Data.worldWar.getPosInfo(changeXInit, j), searchMap(changeXInit, j), changeXInit, j);
            }
        }

        if (dX != 0)
        {
            // Both cases come to nowX + dX.
            nowX = nowX - (dX > 0 ? -dX : Mathf.Abs(dX));
        }

        // Same recycling for rows over the updated column range: |dY| rows move between the low
        // and high edges, and yPos again ends up as changeYInit - changeY.
        for (int i = 0; i < Mathf.Abs(dY); i++)
        {
            for (int j = nowX; j < wCount + nowX; j++)
            {
                int yPos;
                int yInitPos;
                int tY;
                int changeYInit;

                Transform tran;

                if (dY > 0)
                {
                    yPos = nowY - 1 + i;
                    yInitPos = yPos + 1;
                    changeYInit = hCount + nowY + i;

                    tran = floorList[j + "|" + (yInitPos)];
                    floorList.Remove(tran.name);
                    tran.name = j + "|" + changeYInit;
                    yPos = yPos - (changeY - hCount - 1);
                }
                else
                {
                    yPos = hCount + nowY - i;
                    yInitPos = yPos - 1;
                    changeYInit = nowY - 1 - i;

                    tran = floorList[j + "|" + (yInitPos)];
                    floorList.Remove(tran.name);
                    tran.name = j + "|" + changeYInit;
                    yPos = changeYInit - changeY;
                }

                tY = j - changeX;
                tran.localPosition = new Vector3(floorWidth * -yPos + gapWidth * tY + yPos * gapWidth, -tY * gapHeight / 2 - yPos * gapHeight / 2, 0);
                floorList[tran.name] = tran;

                WorldFloor script = tran.GetComponent<WorldFloor>();
                script.showFloor(Data.worldWar.getPosInfo(j, changeYInit), searchMap(j, changeYInit), j, changeYInit);
            }
        }

        if (dY != 0)
        {
            nowY = nowY + dY;
        }
    }

    void checkMapStatic()
    {
        // Builds the skip list around the view centre; a load request is sent only when at least
        // one sampled area needs data.
        string skipList = getSkipArea(wHalf + nowX, hHalf + nowY);
        if (needGet)
        {
            needGet = false;
            JsonData msg = new JsonData();
            msg["x"] = wHalf + nowX;
            msg["y"] = hHalf + nowY;
            msg["skip"] = skipList;
            Socket.Send(CMD.WorldWar_load, msg);
        }
    }

    int count;
    void Update()
    {
        // Frame counter used to run checkMap on every second frame during drags and pans.
        count++;

        if (selfTran != null && middelTran != null)
        {
            // Distance in tiles between the start tile and the current view centre, times disUnit
            // and rounded up. Example: 3 by 4 tiles gives 5, and with a disUnit of 2 the label
            // reads 10 km.
            float d = Vector2.Distance(new Vector2(initX, initY), new Vector2(wHalf + nowX, hHalf + nowY));
            float dis = Mathf.Ceil(d * disUnit);

            Debug.DrawLine(middelTran.position, selfTran.position, Color.red);

            // The indicator appears only beyond 5 km. Its arrow turns smoothly towards selfTran by
            // a step of 8 times the frame time, clamped to 1, each frame.
            if (dis > 5)
            {
                disTxt.text = string.Format("{0:N0}", dis) + " km";

                citySp.gameObject.SetActive(true);
                Vector3 targetDir = selfTran.position - cityArrow.position;
                float step = targetDir.magnitude;
                if (step > 0.001f)
                {
                    float angle = Mathf.Rad2Deg * Mathf.Atan((selfTran.position.y - cityArrow.position.y) / (selfTran.position.x - cityArrow.position.x));
                    angle = selfTran.position.x - cityArrow.position.x > 0 ? angle - 90 : angle + 90;
                    cityArrow.localRotation = Quaternion.Slerp(cityArrow.localRotation, Quaternion.Euler(0, 0, angle), Mathf.Clamp01(8 * Time.deltaTime));
                }
            }
            else
            {
                citySp.gameObject.SetActive(false);
            }

            Debug.DrawLine(selfTran.position, cityArrow.position, Color.green);
        }

        // While isCheck is set the grid is checked on every second frame instead of every frame.
        if (isCheck && count % 2 == 0)
        {
            checkMap();
        }
    }

    public WorldFloor getFloorTran(int tx, int ty)
    {
        Transform floorTran;
        // Returns null for coordinates outside the visible grid, so callers check the result
        // before using it.
        floorList.TryGetValue(tx + "|" + ty, out floorTran);
        if (floorTran != null)
        {
            return floorTran.GetComponent<WorldFloor>();
        }
        return null;
    }

    public BaseAvatar getArmayTran(int id)
    {
        BaseAvatar armyTran;
        // Returns null when no army is drawn for the id.
        armyList.TryGetValue(id, out armyTran);
        return armyTran;
    }

    void showMenu(WorldFloor value, WorldWarData.TileInfo tileInfo)
    {
        // The menu is parented to the tile so it scrolls with the map, and the coordinates come
        // from the tile's name.
        menu.parent = value.transform;
        WorldWarData.Pos pos = Data.worldWar.toPoint(value.transform.name);

        mapMenu.showMenu(pos, tileInfo, value.resType);

        menu.localPosition = Vector3.zero;

        cancelRunTime();
    }

    void showSelect(Transform value)
    {
        // The single select marker is moved under the chosen tile rather than cloned.
        selectPrefab.gameObject.SetActive(true);
        selectPrefab.parent = value;
        selectPrefab.localPosition = Vector3.zero;
    }

    void hideSelcet()
    {
        selectPrefab.gameObject.SetActive(false);
        mapMenu.hideMenu();

        cancelRunTime();
    }

    public void hideWarInfo()
    {
        warPanel.posDetail.SetActive(false);
        warPanel.infoItemPanel.SetActive(false);
        warPanel.warListScrollView.gameObject.SetActive(false);
    }

    void clearLine(int lineId)
    {
        // Ids with no drawn line are ignored, so a clear message for an unknown march does
        // nothing.
        if (!lineList.ContainsKey(lineId))
        {
            return;
        }

        UISprite line = lineList[lineId];
        UnityEngine.Object.Destroy(line.gameObject);
        lineList.Remove(lineId);

        List<Transform> addLine = lineObjList[lineId];
        for (int i = 0; i < addLine.Count; i++)
        {
            UnityEngine.Object.Destroy(addLine[i].gameObject);
        }
        lineObjList.Remove(lineId);

        BaseAvatar army = armyList[lineId];
        // The army's tween is killed before the avatar goes back to the pool, so the returned
        // object is not moved by a leftover tween.
        army.transform.DOKill();
        pool.Despawn(army.transform);

        armyList.Remove(lineId);

        GameObject flag = flagList[lineId];
        UnityEngine.Object.Destroy(flag);
        flagList.Remove(lineId);
    }

    public void clearMap()
    {
        // Destroys every tile and drawing; createMap has to run again before the map can be used.
        Dictionary<string, Transform>.Enumerator floorEnumerator = floorList.GetEnumerator();
        while (floorEnumerator.MoveNext())
        {
            UnityEngine.Object.Destroy(floorEnumerator.Current.Value.gameObject);
        }
        floorEnumerator.Dispose();
        floorList.Clear();

        clearAllLine();
    }

    void clearAllLine()
    {
        Dictionary<int, UISprite>.Enumerator lineEnumerator = lineList.GetEnumerator();
        while (lineEnumerator.MoveNext())
        {
            UISprite line = lineEnumerator.Current.Value;
            UnityEngine.Object.Destroy(line.gameObject);
        }
        lineEnumerator.Dispose();
        lineList.Clear();

        Dictionary<int, List<Transform>>.Enumerator lineObjEnumerator = lineObjList.GetEnumerator();
        while (lineObjEnumerator.MoveNext())
        {

            for (int i = 0; i < lineObjEnumerator.Current.Value.Count; i++)
            {
                UnityEngine.Object.Destroy(lineObjEnumerator.Current.Value[i].gameObject);
            }
        }
        lineObjEnumerator.Dispose();
        lineObjList.Clear();

        // Army tweens are killed before the avatars are destroyed.
        Dictionary<int, BaseAvatar>.Enumerator armyEnumerator = armyList.GetEnumerator();
        while (armyEnumerator.MoveNext())
        {
            armyEnumerator.Current.Value.transform.DOKill();
            UnityEngine.Object.Destroy(armyEnumerator.Current.Value.gameObject);
        }
        armyEnumerator.Dispose();
        armyList.Clear();

        Dictionary<int, GameObject>.Enumerator flagEnumerator = flagList.GetEnumerator();
        while (flagEnumerator.MoveNext())
        {
            UnityEngine.Object.Destroy(flagEnumerator.Current.Value.gameObject);
        }
        flagEnumerator.Dispose();
        flagList.Clear();
    }

    void checkAllLine()
    {
        // Ids are collected first and cleared afterwards, because clearLine removes entries from
        // lineList while it is being enumerated.
        List<int> addLine = new List<int>();
        Dictionary<int, UISprite>.Enumerator enumerator = lineList.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (!Data.worldWar.lineList.ContainsKey(enumerator.Current.Key))
            {
                addLine.Add(enumerator.Current.Key);
            }
        }
        enumerator.Dispose();

        for (int i = 0; i < addLine.Count; i++)
        {
            clearLine(addLine[i]);
        }
    }

    public void showPos(int tx, int ty)
    {
        // Stores the target so resetMap can select or request it after the pan.
        movePosX = tx;
        movePosY = ty;
        int xLenth = initX - tx;
        int yLenth = initY - ty;

        // Group offset that brings tile (tx, ty) to the view centre, measured from the start tile.
        // Example: start (100,100) and target (102,100) give (-150, 103) added to cityPos.
        Vector3 moveTo = new Vector3(floorWidth * -yLenth + gapWidth * xLenth + yLenth * gapWidth, -xLenth * gapHeight / 2 - yLenth * gapHeight / 2, 0);

        moveMap(moveTo + cityPos);
    }

    Vector2 getRealPos(int tx, int ty)
    {
        // Local position of tile (tx, ty) inside group, measured from selfTran, which createMap
        // places on (initX, initY). Example: one step up in x gives selfTran plus (75, -51.5), the
        // same step createMap uses.
        int xL = initX - tx;
        int yL = initY - ty;

        Vector3 moveTo = new Vector3(floorWidth * -yL + gapWidth * xL + yL * gapWidth, -xL * gapHeight / 2 - yL * gapHeight / 2, 0);
        moveTo.x = selfTran.localPosition.x - moveTo.x;
        moveTo.y = selfTran.localPosition.y - moveTo.y;
        return moveTo;
    }

    public void clearWorldWar()
    {
        Data.worldWar = new WorldWarData();
        // The select marker and the menu are moved back under this transform before clearMap, so
        // they are not destroyed with the tile they were parented to.
        selectPrefab.parent = transform;
        menu.parent = transform;

        clearMap();
    }
}
