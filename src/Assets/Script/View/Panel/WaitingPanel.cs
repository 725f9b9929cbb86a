/*
 * Waiting panel that shows a count with a formatted time, then animates a state label with zero to
 * three trailing dots each second.
 */
using UnityEngine;

public class WaitingPanel : BaseMonoBehaviour {

    private UILabel numTxt;
    private UILabel stateTxt;

    private int getCount;

	void Awake () 
    {
        InitPanel();
	}

    private void InitPanel()
    {
        numTxt = transform.FindChild("numTxt").GetComponent<UILabel>();
        stateTxt = transform.FindChild("stateTxt").GetComponent<UILabel>();
    }

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

	public void show(int val)
    {
        gameObject.SetActive(true);
        stateTxt.text = Manager.Language.GetString("WaitingPanel.stateTxt");
        // val is divided by 50 before time formatting, e.g. 100 becomes 2.
        numTxt.text = Manager.Language.GetString("WaitingPanel.numTxt", val, StringUtil.timeFormat(val / 50f, false, false));
        // Cancelling first keeps repeated show calls from stacking timers.
        CancelInvoke();
        InvokeRepeating("showGetInfoTxt", 1, 1);
	}

    private void showGetInfoTxt()
    {
        // getCount cycles 0 to 3, giving no dot up to three dots, and carries over between shows.
        if (getCount % 4 == 0)
        {
            getCount = 0;
        }

        string str = Manager.Language.GetString("WaitingPanel.stateTxt");
        for (int i = 0; i < getCount; ++i)
        {
            str += ".";
        }
        stateTxt.text = str;
        getCount++;
    }
}
