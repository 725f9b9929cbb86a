/*
 * Shows one candidate fort or city in a selectable list. show stores the data in the public _info
 * field, uses a localized default title when the id is 0, and fills a count/capacity text and the
 * distance.
 */
using UnityEngine;
using LitJson;

public class Wow3BattleCity : BaseMonoBehaviour
{
    private UILabel titleTxt; //标题
    private UILabel numberTxt1; //部队部队/容量
    private UILabel numberTxt2; //距离
    public GameObject selectSign; //选中标记
    public WorldWarData.NewTroopFortInfo _info;

    private bool initAwake = false;

    private void Awake()
    {
        if (initAwake)
            return;
        InitPanel();
        initAwake = true;
    }

    private void InitPanel()
    {
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        numberTxt1 = transform.FindChild("numberTxt1").GetComponent<UILabel>();
        numberTxt2 = transform.FindChild("numberTxt2").GetComponent<UILabel>();
    }
   
    public void show(WorldWarData.NewTroopFortInfo info)
    {
        if (!initAwake)
        {
            Awake();
        }
        _info = info;
        gameObject.SetActive(true);
        if (info.id == 0)
        {
            titleTxt.text = Manager.Language.GetString("Wow3BattleCity.titleTxt");
        }
        else
        {
            titleTxt.text = info.name;
        }
        // Looks for a troop stationed at this fort (place equal to the fort id) and shows the
        // fort's troop count over that troop's posmax. If several troops match, the last one wins;
        // if none match, the label keeps its previous text.
        for (int i = 0; i < Data.worldWar.troop.troopList.Count; i++)
        {
            WorldWarData.NewTroopInfo data = Data.worldWar.troop.troopList[i];
            if (data.place == info.id)
            {
                numberTxt1.text = string.Format("{0}/{1}", info.troopList.Count, data.posmax);
            }
        }
        numberTxt2.text = info.dis.ToString();
    }
}
