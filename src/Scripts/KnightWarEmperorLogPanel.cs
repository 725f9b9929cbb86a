/*
 * Rebuilds its scroll view from Data.kingwar.logList in list order and then repositions it. show
 * does not activate the panel, so the caller must do that. The close button hides the panel.
 */
using UnityEngine;

public class KnightWarEmperorLogPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public KnightWarEmperorLogScrollView scrollView;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == closeBtn)
        {
            gameObject.SetActive(false);
        }
    }

    public void show()
    {
        scrollView.removeItems();
        for (int i = 0; i < Data.kingwar.logList.Count; i++)
        {
            scrollView.addItem(Data.kingwar.logList[i]);
        }
        scrollView.Reposition();
    }
}
