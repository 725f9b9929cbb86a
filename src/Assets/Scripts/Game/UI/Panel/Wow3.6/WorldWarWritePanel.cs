/*
 * Caches a write form's buttons and labels on Awake and routes the close and OK buttons to one
 * handler. Close deactivates the panel and OK writes the button to the log.
 */
using UnityEngine;

public class WorldWarWritePanel : BaseMonoBehaviour 
{
    private GameObject closeBtn;
    private UILabel addTxt;
    private UILabel titleTxt;
    private UILabel modmaneTxt;
    private GameObject okBtn;
    private UILabel maneTxt;
    private UILabel msgTxt;
    private UILabel sendTxt;
    private UILabel nameTxt;

    void Awake()
    {
        InitPanel();
    }   

    private void InitPanel()
    {
        closeBtn = transform.FindChild("closeBtn").gameObject;
        addTxt = transform.FindChild("addTxt").GetComponent<UILabel>();
        titleTxt = transform.FindChild("titleTxt").GetComponent<UILabel>();
        modmaneTxt = transform.FindChild("modmaneTxt").GetComponent<UILabel>();
        okBtn = transform.FindChild("okBtn").gameObject;
        // maneTxt, msgTxt and sendTxt sit under addTxt, titleTxt and okBtn, so renaming those
        // parents breaks these paths.
        maneTxt = transform.FindChild("addTxt/maneTxt").GetComponent<UILabel>();
        msgTxt = transform.FindChild("titleTxt/msgTxt").GetComponent<UILabel>();
        sendTxt = transform.FindChild("okBtn/sendTxt").GetComponent<UILabel>();
        // nameTxt hangs under a child named Sprite.
        nameTxt = transform.FindChild("Sprite/nameTxt").GetComponent<UILabel>();

        UIEventListener.Get(closeBtn).onClick = onMouseClick;
        UIEventListener.Get(okBtn).onClick = onMouseClick;
    }

    private void onMouseClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == closeBtn)
        {
            // Deactivating the object runs this component's OnDisable.
            gameObject.SetActive(false);
        }
        else if (go == okBtn)
        {
            Debug.Log(okBtn);
        }
    }

    public void OnEnable()
    {
        
    }

    public void OnDisable()
    {
        
    }
}
