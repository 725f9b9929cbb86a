/*
 * One reward box on the daily activity track. Its sprite switches between oldName and oldName plus
 * "open", its label shows the point threshold from info, and a glow appears once the player's
 * activity points reach that threshold. isOpen keeps showPoint from lighting an already opened
 * box.
 */
using UnityEngine;

/// <summary>
/// 日常活跃箱子
/// </summary>
public class DailyActiveBox : BaseMonoBehaviour
{
    public UISprite box;
    public GameObject roundLight;
    public UILabel countTxt;
    public GameObject getSign;
    public string oldName;
    public act_active_box info;

    public bool isOpen;

    private void Awake()
    {
    }

    public void showClose()
    {
        box.spriteName = oldName;
        isOpen = false;
    }

    public void showOpen()
    {
        if (box == null )
            Awake();
        box.spriteName = oldName + "open";
        roundLight.gameObject.SetActive(false);
        isOpen = true;
        getSign.SetActive(true);
        countTxt.gameObject.SetActive(false);
    }

    public void showPoint()
    {
        if (countTxt == null)
            Awake();

        // The trailing "[-]" is the NGUI markup that closes a colour tag.
        countTxt.text = info.active_point + "[-]";
        // The glow is only switched on here; showOpen is what hides it again.
        if (!isOpen && Data.activity.activeInfo.point >= info.active_point)
        {
            roundLight.gameObject.SetActive(true);
        }
    }
}
