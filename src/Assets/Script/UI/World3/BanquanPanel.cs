/*
 * Shows a localized notice panel for one second, then hides it and runs the callback. The static
 * isShow flag is set on the first show(), so later calls skip the display and call the callback at
 * once. A null callback is skipped in both paths.
 */
using System;
using UnityEngine;
using System.Text;


public class BanquanPanel : BaseMonoBehaviour {

    public GameObject black;
	//判断读取时背景图显首次的标记
	public static bool isShow;
	private UILabel tip1;
	private UILabel tip2;
	private UILabel tip3;
	// Use this for initialization
	void Awake () {
		tip1 = transform.FindChild ("tip1").GetComponent<UILabel> ();
		tip2 = transform.FindChild ("tip2").GetComponent<UILabel> ();
		tip3 = transform.FindChild ("tip3").GetComponent<UILabel> ();

		tip1.text = Manager.Language.GetString ("BanquanPanel.tip1");
		tip2.text = Manager.Language.GetString ("BanquanPanel.tip2");
		tip3.text = Manager.Language.GetString ("BanquanPanel.tip3");
	}
	
	public void Start () {
	
	}

    public void show(System.Action callback) {
			
			if (isShow) {//如有有 直接返回调用函数
				if(callback!=null)callback();
				return;
			}
			// Set before the delay starts, so a second show() within that second also returns at
			// once.
			isShow = true;
			base.gameObject.SetActive (true);

			MovieUtils.delayCall (gameObject , 1 ,()=>{

				gameObject.SetActive(false);
				if(callback!=null)callback();


			
			});
    }
    
    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        // Hides the panel but leaves isShow set, so the panel is not shown again.
        gameObject.SetActive(false);
    }
}
