/*
 * Pop-up that shows a hero item with its coloured name, a title built from a task name, and a cpi
 * value. The change button calls main to show the collect panel and hide the hero-limit panel.
 * Either button then closes the pop-up.
 */
using System.Text;
using UnityEngine;

public class NewCollectHeroPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel nameTxt;
    public UILabel cpiTxt;
    public HeroBox hero;
    public GameObject changeBtn;
    public GameObject closeBtn;

    private UILabel changeBtnTxt;
    private ItemInfo _info;
    public void Awake()
    {
        changeBtnTxt = changeBtn.transform.FindChild("Label").GetComponent<UILabel>();
        changeBtnTxt.text = Manager.Language.GetString("NewCollectHeroPanel.changeBtnTxt");
        UIEventListener.Get(changeBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == changeBtn)
        {
            main.showCollectPanel();
            main.hideActHeroLimitPanel();
        }
        // Runs for both buttons, so close and change both hide the pop-up.
        this.gameObject.SetActive(false);
    }
    /// <param name="nameStr">任务名称</param>
    public void show(ItemInfo info, int cpi, string nameStr)
    {
        this.gameObject.SetActive(true);
        this._info = info;
        this.hero.show(info, true);
        titleTxt.text = string.Format(Manager.Language.GetString("NewCollectHeroPanel.titleTxt") , nameStr);
        nameTxt.text = ItemConstants.getColorNameByQuality(info);
        cpiTxt.text = string.Format(Manager.Language.GetString("NewCollectHeroPanel.cpiTxt"), cpi);
    }
}
