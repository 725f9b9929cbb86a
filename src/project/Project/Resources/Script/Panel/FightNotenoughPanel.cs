/*
 * Warns that a map needs a higher level than the role has. It shows the required and current
 * levels, the area name and description from the cache, and the map icon. The button label and a
 * red background depend on whether the role's level now meets the limit. The go button enters the
 * map only when the level is met, and either button then closes the panel. A guide marker stays
 * bound to the go button while the panel is enabled.
 */
using UnityEngine;
using System.Collections;
using LitJson;

#region 战力提示

public class FightNotenoughPanel : BaseMonoBehaviour
{

    public GameObject smallCloseBtn;
    public GameObject goBtn;
    public UILabel fightTxt1;
    public UILabel fightTxt2;
    public UILabel title;
    public UILabel descTxt;
    public UILabel btnTxt;

    public UISprite mapicon;

    public GameObject bgRed;

    /// <summary>
    /// Map record passed to show. It supplies level_limit, area_id and small_icon.
    /// </summary>
    public main info;

    private UILabel defaultTxt1;
    private UILabel defaultTxt2;
    public void Awake()
    {
        defaultTxt1 = transform.FindChild("bg/txt1").GetComponent<UILabel>();
        defaultTxt2 = transform.FindChild("bg/txt2").GetComponent<UILabel>();

        defaultTxt1.text = Manager.Language.GetString("FightNotenoughPanel.defaultTxt1");
        defaultTxt2.text = Manager.Language.GetString("FightNotenoughPanel.defaultTxt2");

        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(goBtn).onClick = onClick;
    }



    public void OnEnable()
    {
        //引导
        main.gameGuide.bind(goBtn, new System.Collections.ArrayList { 40002 }, new Vector2(), GuideManager.Dir.UP, false);
    }

    public void OnDisable()
    {
        //引导
        main.gameGuide.unbind(goBtn);
    }
    #region click

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == goBtn)
        {
            // The level is checked again on click. For example, with level_limit 20 and role level
            // 18, the click only closes the panel.
            if (info.level_limit <= Data.role.level)
            {
                main.adventrue.sendEnter();  
            }
        }
        else if( smallCloseBtn == go)
        {

        }

        // Runs for both buttons, so the panel closes whatever was clicked.
        gameObject.SetActive(false);

    }

    #endregion

    #region 功能函数

    public void show(main next)
    {
        info = next;

        // Null input still overwrites info. It shows a tip and leaves the panel's active state as
        // it was.
        if (info != null)
        {
            gameObject.SetActive(true);
        }
        else
        {
            Tip.show(Manager.Language.GetString("FightNotenoughPanel.show.tip"));
            return;
        }
       
        //按钮提示
        if (info.level_limit <= Data.role.level)
        {
            btnTxt.text = Manager.Language.GetString("FightNotenoughPanel.btnTxt.1");
            bgRed.SetActive(false);
        }
        else
        {
            btnTxt.text = Manager.Language.GetString("FightNotenoughPanel.btnTxt.2");
            bgRed.SetActive(true);
        }

        // The area is looked up by the record's area_id for its name and description.
        main_area area = (main_area)Cache.MainAreaList[next.area_id];
        fightTxt1.text = "Lv." + next.level_limit;
        fightTxt2.text = "Lv." + Data.role.level;
        title.text = area.area;
        descTxt.text = area.des;
        mapicon.spriteName = "smallworldicon" + next.small_icon;
    }

    #endregion

    
}

#endregion
