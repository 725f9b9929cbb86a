/*
 * Popup shown after a hero is signed. show activates it, draws the hero through
 * RecuitHeroItem.showRecuit, and fills in the localized name line and the hero box. Clicking the
 * black backdrop hides it.
 */
using UnityEngine;

public class RecuitOKPanel : BaseMonoBehaviour
{
    public GameObject black;
    public HeroBox heroBox;
    public UILabel nameTxt;
    public RecuitHeroItem hero;

    public void Awake()
    {
        UIEventListener.Get(black).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    public void show(hero_info info)
    {
        gameObject.SetActive(true);
        hero.showRecuit(info);
        nameTxt.text =
        string.Format(Manager.Language.GetString("RecuitOKPanel.nameTxt"),
        ItemConstants.getColorNameByQuality(info.name, info.appraise));
        heroBox.show(info.model, info.appraise, true);
    }
}
