/*
 * Tab header of a resources panel. Awake finds three tab buttons and a title label under the panel
 * and sends all three tabs to one click handler. A click plays the click sound and logs whichever
 * tab was hit. show and the enable hooks have no body.
 */
using UnityEngine;

public class WorldWarResourcesPanel : BaseMonoBehaviour
{
    private GameObject tabBtn1;
    private GameObject tabBtn2;
    private GameObject tabBtn3;
    private UILabel title;

    private void Awake()
    {
        InitPanel();
    }

    private void InitPanel()
    {
        tabBtn1 = transform.FindChild("btnGrid/tabBtn1").gameObject;
        tabBtn2 = transform.FindChild("btnGrid/tabBtn2").gameObject;
        tabBtn3 = transform.FindChild("btnGrid/tabBtn3").gameObject;
        title = transform.FindChild("title").GetComponent<UILabel>();

        UIEventListener.Get(tabBtn1).onClick = onMouseClick;
        UIEventListener.Get(tabBtn2).onClick = onMouseClick;
        UIEventListener.Get(tabBtn3).onClick = onMouseClick;
    }

    void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == tabBtn1)
        {
            Debug.Log(tabBtn1);
        }
        else if (go == tabBtn2)
        {
            Debug.Log(tabBtn2);
        }
        else if (go == tabBtn3)
        {
            Debug.Log(tabBtn3);
        }
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
    }

    public void show()
    {
    }
}
