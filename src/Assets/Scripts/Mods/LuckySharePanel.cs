/*
 * Shows a share prompt with two description lines and a reward count taken from an
 * ActivityData.ShareInfo, and routes its button clicks.
 */
using Kits;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

    public class LuckySharePanel : BaseMonoBehaviour
	{

		public class KeyInfo
	{
		public string key;

		public string sec;
	}

	private GameObject smallCloseBtn;

	private UILabel descTxt1;

	private UILabel descTxt2;

	private UILabel descTxt3;

	private GameObject weChatBtn;

	private GameObject appBtn;

	private UILabel numTxt;

	private ActivityData.ShareInfo _info;

	private Dictionary<string, LuckySharePanel.KeyInfo> keyDic;

	public LuckySharePanel()
		: base()
	{
	}

	private void Awake()
	{
	    InitPanel();
	}
	

	/// <summary>
	/// Looks up children by fixed names, binds all three buttons to onMouseClick and localizes the
	/// third line; Awake runs this before show() can use the labels.
	/// </summary>
	void InitPanel()
	{
		smallCloseBtn = transform.FindChild("smallCloseBtn").gameObject;
		descTxt1 = transform.FindChild("descTxt1").GetComponent<UILabel>();
		descTxt2 = transform.FindChild("descTxt2").GetComponent<UILabel>();
		descTxt3 = transform.FindChild("descTxt3").GetComponent<UILabel>();
		weChatBtn = transform.FindChild("weChatBtn").gameObject;
		appBtn = transform.FindChild("appBtn").gameObject;
		numTxt = transform.FindChild("descTxt3/numTxt").GetComponent<UILabel>();

		UIEventListener.Get(smallCloseBtn).onClick = onMouseClick;
		UIEventListener.Get(weChatBtn).onClick = onMouseClick;
		UIEventListener.Get(appBtn).onClick = onMouseClick;
		descTxt3.text = Manager.Language.GetString("LuckySharePanel.descTxt3");
	}
	    

		/// <summary>
		/// Keeps the info, activates the panel, and shows the reward amount parsed from value.res
		/// as plain text.
		/// </summary>
		public void show(ActivityData.ShareInfo value)
		{
			_info = value;
			base.gameObject.SetActive(true);
			descTxt1.text = value.desc_1;
			descTxt2.text = value.desc_2;
			ResInfo info = ResInfo.str2info(value.res);
			numTxt.text = string.Empty + info.num;
		}

		/// <summary>
		/// The close button hides the panel through main; appBtn shows a tip only while the shared
		/// image is null or empty.
		/// </summary>
		private void onMouseClick(GameObject go)
		{
			SoundUtils.PlaySFX(SoundUtils.effect.click);

			if (go == smallCloseBtn)
			{
				main.hideLuckySharePanel();
			}
			else if (go == weChatBtn)
			{
			}
			else if (go == appBtn && string.IsNullOrEmpty(Data.activity.shareData.image))
			{
				Tip.show(Manager.Language.GetString("LuckySharePanel.Tip"), 20);
			}
		}

		public void Start()
		{
		}

		public void OnEnable()
		{
		}

		public void OnDisable()
		{
		}
	}
