/*
 * Shows an occupation marker labeled with the owner's name when the given info has a non-empty
 * owner, and hides the marker otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class LandWarOccupyItem : BaseMonoBehaviour
{
	public GameObject occupySign;
	public UILabel occupyTxt;

	private LandWarData.OccupyInfo _info = null;

	public void Awake()
	{
	
	}

	public void onClick(GameObject go)
	{
	
	}

	public void show(LandWarData.OccupyInfo info)
	{
		_info = info;
		if (string.IsNullOrEmpty(info.owner))
		{
			occupySign.SetActive(false);
		}
		else
		{
			occupySign.SetActive(true);
			occupyTxt.text = info.owner;
		}
	}
}
