/*
 * Dropdown with two options. selectBtn opens a list of the buttons selectListBtn0 and
 * selectListBtn1 over a backdrop; picking one writes its localized text into the selected label
 * and closes the list, and clicking the backdrop also closes it.
 */
using System.Collections;
using UnityEngine;

public class LeagueQQGroup : BaseMonoBehaviour
{
	public UIButton selectBtn;

	public UILabel selected;

	public GameObject black;

	public UIGrid grid;

	private ArrayList list;

	private void Awake()
	{
		UIEventListener.Get(this.selectBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.ButtonClick);
		UIEventListener.Get(this.black.gameObject).onClick = new UIEventListener.VoidDelegate(this.ButtonClick);
		this.list = new ArrayList();
		for (int i = 0; i < 2; i++)
		{
			GameObject gameObject = this.grid.transform.FindChild("selectListBtn" + i).gameObject;
			this.list.Add(gameObject);
			UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(this.GroupClick);
		}
	}

	private void GroupClick(GameObject go)
	{
		// Strips the 13-character "selectListBtn" prefix so the suffix is the option index; index
		// 1 maps to selected1 and index 0 to selected2.
		string text = go.name.Substring(13);
		if (text == "1")
		{
			this.selected.text = Manager.Language.GetString("LeagueQQGroup.selected1", string.Empty);
		}
		else
		{
			if (text == "0")
			{
				this.selected.text = Manager.Language.GetString("LeagueQQGroup.selected2", string.Empty);
			}
		}
		this.hide(true);
	}

	private void ButtonClick(GameObject go)
	{
		if (this.black == go)
		{
			this.hide(true);
			return;
		}
		if (this.selectBtn.gameObject == go)
		{
			this.hide(false);
		}
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Passing true hides the list and backdrop, false shows them. On opening, the toggle matching
	/// the current label is switched on: toggle 0 when the label equals the selected2 text, toggle
	/// 1 otherwise.
	/// </summary>
	private void hide(bool show = true)
	{
		this.grid.gameObject.SetActive(!show);
		this.black.SetActive(!show);
		if (!show)
		{
			GameObject original = (GameObject)this.list[0];
			UIToggle component = original.GetComponent<UIToggle>();
			GameObject original2 = (GameObject)this.list[1];
			UIToggle component2 = original2.GetComponent<UIToggle>();
			if (this.selected.text == Manager.Language.GetString("LeagueQQGroup.selected2", string.Empty))
			{
				component.value = true;
			}
			else
			{
				component2.value = true;
			}
		}
	}
}
