/*
 * On Awake, fills the assigned label with text looked up under one key.
 */
using UnityEngine;

public class RuneItem : BaseMonoBehaviour
{
    /// <summary>
    /// Must be assigned before Awake runs, since Awake writes its text.
    /// </summary>
    public UILabel BtnChangeTxt;
	
    public void Awake()
    {
        BtnChangeTxt.text = Manager.Language.GetString("RuneItem.BtnChangeTxt", string.Empty);
	}
}
