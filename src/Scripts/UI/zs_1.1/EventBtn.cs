/*
 * Draws a progress value as one of three looks and records it in state: 1 near zero, 2 complete
 * with quest effect, 3 partial fill. initState resets everything to hidden with state 0.
 */
using System;
using UnityEngine;

public class EventBtn : BaseMonoBehaviour
{
	public GameObject growStone;
	public GameObject lightStone;
	public GameObject questEffect;
	public GameObject arrow;

	public UILabel cdTxt;

	public int state;

	void Awake()
	{
	}

	public void showState(float percent, string cd = null)
	{
		arrow.SetActive(false);
		cdTxt.gameObject.SetActive(cd != null);
		cdTxt.text = cd;
		// Treats magnitudes below 0.01 as empty, so 0.005 gives state 1 while 0.4 fills the light
		// stone to 0.4 with state 3.
		if (Math.Abs(percent) < 0.01f)
		{
			growStone.SetActive(false);
			lightStone.SetActive(false);
			questEffect.SetActive(false);
			state = 1;
		}
		else if (percent >= 1f)
		{
			growStone.SetActive(true);
			lightStone.SetActive(false);
			questEffect.SetActive(true);
			// A full bar hides the countdown even when cd text was passed.
			cdTxt.gameObject.SetActive(false);
			state = 2;
		}
		else
		{
			growStone.SetActive(false);
			lightStone.SetActive(true);
			UISprite light = lightStone.GetComponent<UISprite>();
			light.fillAmount = percent;
			questEffect.SetActive(false);
			state = 3;
		}
	}

	public void initState()
	{
		state = 0;
		growStone.SetActive(false);
		lightStone.SetActive(false);
		questEffect.SetActive(false);
		arrow.SetActive(false);
		cdTxt.gameObject.SetActive(false);
	}
}
