/*
 * Draws one tile on the world-war map as a city sprite with a name and an optional count label.
 * Awake caches the child labels and sprites and hides the level label. Three show entry points
 * fill the tile from map position data, from a moving role, or as a fortress with a count;
 * position data also decides horizontal flipping and which sprite a tile type uses.
 */
using UnityEngine;

public class WorldCity : BaseMonoBehaviour
{
	UISprite citySp;

	UILabel levelTxt;
	UILabel shortTxt;

	UISprite nameSp;
	UISprite shortSp;
	UILabel nameTxt;

	void Awake ()
	{
		InitPanel ();
	}

	void InitPanel ()
	{
		levelTxt = transform.FindChild ("levelTxt").GetComponent<UILabel> ();
		shortTxt = transform.FindChild ("shortTxt").GetComponent<UILabel> ();
		nameSp = transform.FindChild ("nameSp").GetComponent<UISprite> ();
		shortSp = transform.FindChild ("shortTxt/shortSp").GetComponent<UISprite> ();
		nameTxt = transform.FindChild ("nameTxt").GetComponent<UILabel> ();
		
		citySp = transform.GetComponent<UISprite> ();

		levelTxt.gameObject.SetActive (false);
	}

	public void OnEnable (){
	}

	public void OnDisable (){
	}

	public void show (WorldWarData.PosInfo pos){

		UISprite mainSp = transform.GetComponent<UISprite>();
		int flip;
		// Flips only when building data exists and its horizontal flag is 1; every other case
		// resets to no flip, which matters because tiles can be shown again with different data.
		if(pos.buildInfo!=null&&pos.buildInfo.horizontal==1){
			flip = (int)UIBasicSprite.Flip.Horizontally;
		}else{
			UIBasicSprite.Flip sp = UIBasicSprite.Flip.Nothing;

			transform.GetComponent<UISprite>().flip = sp;
			flip = (int)sp;
		}
		mainSp.flip = (UIBasicSprite.Flip)flip;

		if (pos.buildInfo != null) {
			nameTxt.text = pos.buildInfo.name;
		} else {
			nameTxt.text = pos.city.uname;
		}

		// The name background is shown only when a name was set.
		nameSp.gameObject.SetActive (!string.IsNullOrEmpty(nameTxt.text));

		citySp.spriteName = getSign (pos.type);
		citySp.MakePixelPerfect ();
	}
	
	/// <summary>
	/// Compares the type string with each tile constant's text, e.g. TILE_BUILDING_SMALL gives
	/// "barrier"; unmatched types fall back to "mainCity".
	/// </summary>
	string getSign (string type)
	{
		if (type == WorldWarData.TILE_CITY.ToString ()) {
			return "mainCity";
		} else if (type == WorldWarData.TILE_BUILDING_SMALL.ToString ()) {
			return "barrier";
		} else if (type == WorldWarData.TILE_BUILDING_MIDDLE.ToString ()) {
			return "smallCity";
		} else if (type == WorldWarData.TILE_BUILDING_LARGE.ToString ()) {
			return "bigCity";
		}
		
		return "mainCity";
	}

	public void show (WorldWarData.moveInfo moveInfo){
		nameTxt.text = moveInfo.role_name;
		citySp.spriteName = getSign (WorldWarData.TILE_CITY.ToString ());
		citySp.MakePixelPerfect ();
	}

	public void showFortress (string nameStr, int count){
		citySp.spriteName = "Fortress";
		citySp.MakePixelPerfect ();

		nameTxt.text = nameStr;
		// The count label shows only for a positive count.
		levelTxt.gameObject.SetActive (count > 0);
		levelTxt.text = count+"";
	}

}
