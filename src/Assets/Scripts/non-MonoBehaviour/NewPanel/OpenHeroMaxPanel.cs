/*
 * Notice shown when the hero limit is reached: Awake fills three labels with localised text found
 * by child path, and either button closes the panel through main.hideHero, with goBtn first
 * opening the heroes panel at index 0.
 */
using UnityEngine;
using AppIF;
//**开启英雄满了就提示界面
public class OpenHeroMaxPanel : BaseMonoBehaviour {
    public GameObject smallCloseBtn;
    public GameObject goBtn;
    private UILabel Txt1;
    private UILabel Txt2;
    private UILabel gotxt;

    public void Awake()
    {
        // These paths must match the prefab hierarchy; a missing child makes FindChild return null
        // and the GetComponent call throw.
        Txt1 = transform.FindChild("bg/txt1").GetComponent<UILabel>();
        Txt2 = transform.FindChild("bg/txt2").GetComponent<UILabel>();
        gotxt = transform.FindChild("bg/BigOrangeBtn/Label").GetComponent<UILabel>();
        Txt1.text = Manager.Language.GetString("OpenHeroMaxPanel.Txt1");
        Txt2.text = Manager.Language.GetString("OpenHeroMaxPanel.Txt2");
        gotxt.text = Manager.Language.GetString("OpenHeroMaxPanel.gotxt");
        UIEventListener.Get(smallCloseBtn).onClick = onClick;
        UIEventListener.Get(goBtn).onClick = onClick;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == goBtn)
        {
            main.showHerosPanel(0);
        }
        main.hideHero();
    }

    public void show()
    {
        gameObject.SetActive(true);
    }
}
