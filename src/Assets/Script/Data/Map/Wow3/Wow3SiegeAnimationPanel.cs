/*
 * Shows a numbered siege sprite, activates this object after two seconds and destroys it after
 * four.
 */
using UnityEngine;

public class Wow3SiegeAnimationPanel : BaseMonoBehaviour
{
	public UISprite siege;
	
	public void show(int _siege){
		// For example, _siege 3 selects the sprite "siege3".
		siege.spriteName="siege"+_siege;
		Invoke("newshow",2);
		Invoke("deshow",4);
	}
	
	public void deshow(){
		Destroy(gameObject);
	}
	
	public void newshow(){
		gameObject.SetActive(true);
	}
	
}
