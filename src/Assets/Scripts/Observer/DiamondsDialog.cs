/*
 * Shows a modal diamond-spending confirmation and reports the chosen button and the "don't ask
 * again" toggle through one stored callback.
 */
using UnityEngine;

/// <summary>
/// 钻石消耗确认框, 可勾选本次登录不再提示
/// </summary>
public class DiamondsDialog : UnitySingleton<DiamondsDialog> {
    public UIButton okBtn;
    public UIButton cancelBtn;
    public UIToggle checkToggle;
    public UILabel okTxt;
    public UILabel cancelTxt;
    public UILabel checkTxt;
    public UILabel title;
    public UILabel context;
    public UIPanel panel;

    public delegate void DiamondsCallback(bool yes, bool check);
    private DiamondsCallback dialogCallback;

    public override void Awake() {
        base.Awake();
        // Both buttons share one handler, which tells them apart by the clicked object.
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
        hide();
    }

    void onClick(GameObject go) {
        // Hides before the callback, so a callback that calls show again stays visible.
        hide();
        if (dialogCallback != null) {
            // yes is true only for the OK button; check is the toggle's state at click time.
            dialogCallback(go == okBtn.gameObject, checkToggle.value);
        }
    }

    /// <summary>
    /// 已勾选不再提示时直接确认
    /// </summary>
    public void show(string titleStr, string contextStr, bool noTip, DiamondsCallback callBack, string okStr = null, string cancelStr = null) {
        // When noTip is set, the dialog is never shown and the callback runs immediately as OK
        // with the box checked.
        if (noTip) {
            if (callBack != null) {
                callBack(true, true);
            }
            return;
        }
        gameObject.SetActive(true);
        // Raised to depth 1000 so the dialog draws above the other panels.
        panel.depth = 1000;
        title.text = titleStr;
        context.text = contextStr;
        dialogCallback = callBack;
        // The toggle is unchecked on every show, so an earlier check does not carry over.
        checkToggle.value = false;
        okTxt.text = string.IsNullOrEmpty(okStr) ? Manager.Language.GetString("BtnEnsure", string.Empty) : okStr;
        cancelTxt.text = string.IsNullOrEmpty(cancelStr) ? Manager.Language.GetString("BtnCancel", string.Empty) : cancelStr;
        checkTxt.text = Manager.Language.GetString("DiamondsDialog.checkTxt", string.Empty);
    }

    void hide() {
        gameObject.SetActive(false);
    }
}
