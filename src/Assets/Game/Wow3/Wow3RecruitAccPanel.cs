/*
 * Hosts the speed-up dialog: it owns the row list, the shared costPrepare total and a fixed
 * nowTime that every row reads. show resets the rows and binds each hero from the army panel, and
 * the rows then keep costPrepare in step as their sliders move. The accelerate button packs each
 * non-zero row into one request. The reply handler copies the server's conscription state back
 * into the world-war data before returning to the army panel.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Wow3RecruitAccPanel : BaseMonoBehaviour
{
    /// <summary>
    /// Sum of every row's num, rebuilt by each row's CaculateSelf; rows subtract it from con.rnum
    /// to find what the pool has left.
    /// </summary>
    public int costPrepare;//占预约位置总数
    public UILabel prepareTxt;
    public GameObject closeBtn;
    public GameObject accBtn;
    public Transform Grid;

    public List<Wow3RecruitAccItem> itemList;
    public Wow3ArmyPanel armyPanel;

    /// <summary>
    /// Clock snapshot taken in show, so every row computes its times against the same instant.
    /// </summary>
    public int nowTime;

    UILabel titleTxt;
    private bool initAwake = false;

    private void Awake()
    {
        titleTxt = transform.FindChild("Sprite/title").GetComponent<UILabel>();
        titleTxt.text = Manager.Language.GetString("Wow3RecruitAccPanel.titleTxt");
        accBtn.transform.Find("Label").GetComponent<UILabel>().text = Manager.Language.GetString("Wow3RecruitAccPanel.accTxt"); 
        itemList = new List<Wow3RecruitAccItem>();
        // Rows are looked up by name, item1 to itemN for N children, so list index i lines up with
        // upInfoList[i] in show.
        for (int i = 1; i <= Grid.childCount; i++)
        {
            Wow3RecruitAccItem item = Grid.Find(string.Format("item{0}",i)).GetComponent<Wow3RecruitAccItem>();
            itemList.Add(item);
        }
        UIEventListener.Get(accBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;

        initAwake = true;
    }

    void onClick(GameObject go)
    {
        if (go == accBtn)//点击加速，发包
        {
            // Builds heroid:num pairs joined by ';' and skips zero rows: heroes 101 with 2 and 205
            // with 3 give "101:2;205:3". Nothing is sent when every row is zero.
            string str = string.Empty;
            for (int i = 0; i < itemList.Count; i++)
            {
                Wow3RecruitAccItem accItem = itemList[i];
                if (accItem.num != 0)
                {
                    if (str == string.Empty)
                    {
                        str = string.Format("{0}:{1}", accItem._troInfo.heroid, accItem.num);
                    }
                    else
                    {
                        str += string.Format(";{0}:{1}", accItem._troInfo.heroid, accItem.num);
                    }
                }
            }
            if (str != string.Empty)
            {
                JsonData json = new JsonData();
                json["troopid"] = armyPanel._info.id;
                json["list"] = str;
                Socket.Send(CMD.WorldWar_speed, json);
            }
        }
        else if (go == closeBtn)
        {
            gameObject.SetActive(false);
            armyPanel.showPanel();
        }


    }

    void OnEnable()
    {
        // The reply handler is registered only while the panel is active and removed in OnDisable,
        // so replies arriving while it is hidden are not handled here.
        if (Socket)
        {
            Socket.addCallBack(CMD.WorldWar_speed, onSpeed);
        }
    }

    void OnDisable()
    {
        if (Socket)
        {
            Socket.removeCallBack(CMD.WorldWar_speed, onSpeed);
        }
    }

    void onSpeed(JsonData msg)
    {
        // Parses the reply into conBack, then copies the pool fields into con and each listed
        // hero's num, conscript and expire into the troop's hero table by heroid, before the army
        // panel rechecks and redraws.
        Data.worldWar.initConscriptBack(msg["data"]);

        Data.worldWar.con.rnum = Data.worldWar.conBack.rnum;
        Data.worldWar.con.rmax = Data.worldWar.conBack.rmax;
        Data.worldWar.con.rexpire = Data.worldWar.conBack.rexpire;

        for (int i = 0; i < Data.worldWar.conBack.conList.Count; i++)
        {
            WorldWarData.ConscriptDetail item = Data.worldWar.conBack.conList[i];
            WorldWarData.NewTroopHeroInfo info = (WorldWarData.NewTroopHeroInfo)Data.worldWar.troop.heroList[item.heroid];
            info.num = item.num;
            info.conscript = item.conscript;
            info.expire = item.expire;
        }
        armyPanel.checkTroopInfo();
        armyPanel.showPanel();
        gameObject.SetActive(false);
    }

    public void show()
    {
        // Awake is run by hand when show is reached before Unity has awakened the object.
        if (!initAwake)
        {
            Awake();
        }
        gameObject.SetActive(true);
        nowTime = Data.role.local_time;
        costPrepare = 0;
        prepareTxt.text = string.Format(Manager.Language.GetString("Wow3RecruitAccPanel.prepareTxt"), costPrepare, Data.worldWar.con.rnum);

        // Every row's num is cleared before any row is shown, so no row carries a count from a
        // previous opening into the pool maths.
        for (int j = 0; j < itemList.Count; j++)
        {
            itemList[j].num = 0;
        }

        // Only the first upInfoList.Count rows are rebound; any further rows are left as they
        // were.
        for (int i = 0; i < armyPanel.upInfoList.Count; i++)
        {
            itemList[i].show(armyPanel.upInfoList[i]);
        }
    }
}
