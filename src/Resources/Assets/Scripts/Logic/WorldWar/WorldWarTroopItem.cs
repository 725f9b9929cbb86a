/*
 * Shows one troop in a list row: the leader hero's name and a sprite chosen by the troop's state.
 * The name comes from a linear search of the player's hero list by pid.
 */
using static Debuger;
using UnityEngine;

public class WorldWarTroopItem : BaseMonoBehaviour
{
    private UILabel nameTxt;
    private UISprite iconSp;

    public WorldWarData.WarListInfo _info;

    private bool initAwake;

    private void Awake()
    {
        if (initAwake)
            return;
        InitPanel();
        initAwake = true;
    }

    private void InitPanel()
    {
        nameTxt = transform.FindChild("nameTxt").GetComponent<UILabel>();
        iconSp = transform.FindChild("iconSp").GetComponent<UISprite>();
    }

    public void show(WorldWarData.WarListInfo info)
    {
        if (!initAwake)
            Awake();
        _info = info;
        gameObject.SetActive(true);
        HeroInfo hInfo = null;
        // If no pid matches, hInfo keeps the last hero scanned; with an empty list it stays null.
        for (int i = 0; i < Data.hero.heroList.Count; i++)
        {
            hInfo = (HeroInfo)Data.hero.heroList[i];
            if (hInfo.pid == info.leader)
                break;
        }
        nameTxt.text = hInfo.name;
        switch (info.state)//1前往2攻城3回补4采集5驻守
        {
            // State 0 with a nonzero place shows the garrison sprite; with place 0 the sprite is
            // left as it was. States outside 0 to 5 clear it.
            case 0:
                if (info.place != 0)
                    iconSp.spriteName = "Garrison";
                break;
            case 1:
            case 3:
                iconSp.spriteName = "rapid march";
                break;
            case 2:
                iconSp.spriteName = "attack a city";
                break;
            case 4:
                iconSp.spriteName = "hoarding1x";
                break;
            case 5:
                iconSp.spriteName = "Garrison";
                break;
            default:
                iconSp.spriteName = string.Empty;
                break;
        }
    }
}
