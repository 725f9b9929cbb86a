/*
 * Shows one exchange offer: the item received, its description, how many the player already owns,
 * and the required item with its owned and needed counts. The exchange button is enabled only when
 * the owned count covers the requirement, and pressing it sends the offer id under
 * CMD.RoleMerge_composeexchange.
 */
using UnityEngine;

public class MergyStoneGuideItem : BaseMonoBehaviour {

  public GameObject exchangeBtn;

  public UILabel nameTxt;
  public UILabel countTxt;
  public UILabel descTxt;
  public UILabel needTxt;
  public ItemBox itemBox;

  public new_equip_exchange _info;

  private UILabel dhsxTxt;
  private UILabel Exchange;

  public void Awake() {
    dhsxTxt = transform.FindChild("label").GetComponent<UILabel>();
    dhsxTxt.text = Manager.Language.GetString("MergyStoneGuideItem.dhsxTxt",string.Empty);
    Exchange = transform.FindChild("exchangeBtn/Label").GetComponent<UILabel>();
    Exchange.text = Manager.Language.GetString("MergyStoneGuideItem.Exchange",string.Empty);
    UIEventListener.Get(exchangeBtn).onClick = onClick;
  }

  public void onClick(GameObject go) {
    SoundUtils.PlaySFX(SoundUtils.effect.click);
    if (go == exchangeBtn) {
      LitJson.JsonData jsonData = new LitJson.JsonData();
      jsonData["id"] = _info.id;
      Socket.Send(CMD.RoleMerge_composeexchange, jsonData);
    }
  }

  public void show(new_equip_exchange info) {
    _info = info;

    // res and req are strings turned into items by ResInfo.str2item.
    ItemInfo item = ResInfo.str2item(info.res);

    itemBox.show(item);

    nameTxt.text = ItemConstants.getColorNameByQuality(item) + "x" + item.num;

    descTxt.text = info.desc;

    countTxt.text = string.Format(Manager.Language.GetString("MergyStoneGuideItem.countTxt",string.Empty), Data.bag.getItemCount(item.sysid));

    ItemInfo req = ResInfo.str2item(info.req);

    long count = Data.bag.getItemCount(req.sysid);
    long num = req.num;

    // Owning 3 of a required 5 shows "(3/5)" and disables the button.
    needTxt.text = ItemConstants.getColorNameByQuality(req) + "(" + count + "/" + num+")";
    exchangeBtn.GetComponent<UIButton>().isEnabled = (count >= num);
  }
}
