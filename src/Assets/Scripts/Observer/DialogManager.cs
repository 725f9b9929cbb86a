/*
 * Drives a single modal dialog. It has two button layouts: OK and Cancel for type 0, or a lone Yes
 * button for any other type. show fills in the texts, picks the layout and stores one callback. A
 * click hides the dialog first, then calls that callback with true for OK or Yes and false for
 * Cancel. Because each show replaces the stored callback, only the most recent caller is notified.
 */
using UnityEngine;  

public class DialogManager : UnitySingleton<DialogManager>
{
	public UIButton okBtn;
	public UIButton cancelBtn;
    public UIButton yesBtn;
	public UILabel yesTxt;
    public UILabel cancelTxt;
    public UILabel okTxt;
    public UILabel title;
    public UILabel context;
    public UIPanel panel;

    /// <summary>
    /// 对话框的类型(show 的 type): 确定与取消两个按钮
    /// </summary>
    public class Mode {
        public const short SELECT = 0;
    }

    public delegate void DialogCallback(bool yes);
    private DialogCallback dialogCallback;

    /// <summary>
    /// Click handlers are attached once here, and the dialog starts hidden until show is called.
    /// </summary>
    public override void Awake() {
        base.Awake();
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(cancelBtn.gameObject).onClick = onClick;
        UIEventListener.Get(yesBtn.gameObject).onClick = onClick;
        hide();
    }
    
    void onClick(GameObject go) {
        if (go == okBtn.gameObject) {
            selectOk();
        } else if (go == cancelBtn.gameObject) {
            selectCancel();
        } else {
            selectYes();
        }
    }

    /// <summary>
    /// Button labels start from the localized confirm and cancel strings. A non-empty btnTxt[0]
    /// replaces the OK or Yes label, depending on type, and a non-empty btnTxt[1] replaces Cancel
    /// only for type 0. Exceptions raised during setup are caught and ignored.
    /// </summary>
    public void show(string titleStr, string contextStr, DialogCallback callBack = null, short type = 0, params string[] btnTxt) {
		try {
            gameObject.SetActive(true);
			panel.depth =1000;
            panel.gameObject.hideFlags = HideFlags.None;
			title.text = titleStr;
            context.text = contextStr;
            dialogCallback = callBack;
            okBtn.gameObject.SetActive(type == 0);
            cancelBtn.gameObject.SetActive(type == 0);
            yesBtn.gameObject.SetActive(type != 0);

            okTxt.text = Manager.Language.GetString("BtnEnsure",string.Empty);
            yesTxt.text = Manager.Language.GetString("BtnEnsure",string.Empty);
            cancelTxt.text = Manager.Language.GetString("BtnCancel",string.Empty);
            if(btnTxt != null){
                if(type == 0){
                    if(btnTxt.Length>= 1){
                        if(!string.IsNullOrEmpty(btnTxt[0])){
                            okTxt.text = btnTxt[0];
                        }
                    }
                    if(btnTxt.Length>= 2){
                        if(!string.IsNullOrEmpty(btnTxt[1])){
                            cancelTxt.text = btnTxt[1];
                        }
                    }
                }else{
                    if(btnTxt.Length>= 1){
                        if(!string.IsNullOrEmpty(btnTxt[0])){
                            yesTxt.text = btnTxt[0];
                        }
                    }
                }
            }
		}catch{
            
		}
    }

    public void selectOk() {
        // Hiding happens before the callback, so a callback that calls show again keeps the new
        // dialog visible.
        hide();
        if (dialogCallback != null) {
            dialogCallback(true);
        }
    }

    public void selectCancel() {
        hide();
        if (dialogCallback != null) {
            dialogCallback(false);
        }
    }

    public void selectYes() {
        hide();
        if (dialogCallback != null) {
            dialogCallback(true);
        }
    }

    void hide() {
        gameObject.SetActive(false);
    }
}  
