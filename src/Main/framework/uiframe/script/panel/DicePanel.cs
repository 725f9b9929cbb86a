/*
 * Lets the player pick one of six dice faces, the children Grid/dice1 to Grid/dice6, for a paid
 * roll. A click looks up the next paid play's cost and asks for diamond confirmation. On confirm
 * it sends the chosen face as "point" in a Rich_play request. The panel closes in every outcome.
 */
using UnityEngine;

#region
using JetBrains.Annotations;
#endregion

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]

public class DicePanel : BaseMonoBehaviour
{
    public GameObject backBtn;
    
    public void Awake()
    {
        for (var i = 1; i <= 6; i++)
        {
            var cell = transform.Find("Grid/dice" + i).gameObject;
            UIEventListener.Get(cell).onClick = onClick;
        }
        UIEventListener.Get(backBtn).onClick = onBackClick;
    }

    private void onBackClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
           
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        // The key payUsed + 1 selects the entry for the next paid play; when the lookup gives
        // null, the else branch shows a tip instead.
        var info = (dungeon_play) (Cache.DungeonPlayList[Data.mystery.payUsed + 1]);
        if (info != null)
        {
            var cost = ResInfo.str2info(info.cost);
            DiamondsDialog.show(Manager.Language.GetString("DialogDefaultTitle"), string.Format(Manager.Language.GetString("DicePanel.DiamondsDialog"), cost.num), Data.checkDiamondsTip(DiamondsTip.GoldDice), delegate(bool boo, bool check)
            {
                if (boo)
                {
                    var data = new LitJson.JsonData();
                    // Strips the four-letter "dice" prefix from the clicked cell's name, leaving
                    // "1" to "6" as a string.
                    data["point"] = go.name.Substring(4);
                    Socket.Send(CMD.Rich_play, data);
                    // check is the dialog's second flag; it is recorded only when the purchase was
                    // confirmed.
                    if (check)
                    {
                        Data.addDiamondsTip(DiamondsTip.GoldDice);
                    }
                }
                // Closes the panel whether the dialog was confirmed or cancelled.
                gameObject.SetActive(false);
            }, null);
        }
        else
        {
            Tip.show(Manager.Language.GetString("MysteryPanel.goldTxt"), 20);
            gameObject.SetActive(false);
        }
    }
}
