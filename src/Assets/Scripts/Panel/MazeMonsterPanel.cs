/*
 * Shows the guarding monster's picture, dialogue and power comparison for a maze cell. On OK it
 * sends a Maze_run request with the stored cell coordinates; both buttons then close the panel.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 试炼的守关妖魔: 妖魔的样子与战力比较, 挑战即走上它的格子
/// </summary>
public class MazeMonsterPanel : BaseMonoBehaviour
{
    public AvatarPanel avatarPanel;
    public UILabel nameTxt;
    public UILabel talkTxt;
    public UILabel descTxt;
    public UIButton okBtn;
    public GameObject closeBtn;

    /// <summary>
    /// Saved by show and sent on OK, so show must be called before the panel is clicked.
    /// </summary>
    private int _row;
    private int _col;

    public void Awake()
    {
        UIEventListener.Get(okBtn.gameObject).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == okBtn.gameObject)
        {
            JsonData data = new JsonData();
            data["row"] = _row;
            data["col"] = _col;
            // Only the OK button sends; the close button just hides the panel.
            Socket.Send(CMD.Maze_run, data);
        }
        gameObject.SetActive(false);
    }

    public void show(fb_event info, int row, int col)
    {
        gameObject.SetActive(true);
        _row = row;
        _col = col;
        nameTxt.text = Manager.Language.GetString("MazeMonsterPanel.nameTxt");
        talkTxt.text = info.event_des;
        // The text comes from Cache.getDescByCpi applied to the player's cpi and the monster's
        // cpi.
        descTxt.text = string.Format(Manager.Language.GetString("MonsterAttackPanel.descTxt"), Cache.getDescByCpi(Data.role.cpi, info.cpi));
        avatarPanel.show(true, info.model_left, info.model, false);
    }
}
