/*
 * Sets the panel's hint label from the language table when it wakes, and wires the close button to
 * play a click sound and deactivate the panel's GameObject.
 */
using UnityEngine;

public class KnightWarDetailPanel : BaseMonoBehaviour {

    public UIButton btnClose;
    UILabel hintTxt;

    void Awake(){
        hintTxt = transform.FindChild("Sprite/hintTxt").GetComponent<UILabel>();
        hintTxt.text = Manager.Language.GetString("KnightWarDetailPanel.hintTxt");



        UIEventListener.Get(btnClose.gameObject).onClick = ClosePanel;
    }

    private void ClosePanel(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }
}
