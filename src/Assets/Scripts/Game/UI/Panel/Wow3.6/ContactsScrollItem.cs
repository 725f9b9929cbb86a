/*
 * A clickable contact row. show or unshow fills it from a contact or an alliance member and keeps
 * the name and uid. A click passes them to the write panel with a 1 and hides the contacts list.
 */
using UnityEngine;

public class ContactsScrollItem : BaseMonoBehaviour 
{
    public UILabel nameTxt;

    public FirendData.FirendInfo _info;

    public Wow3EmailContactsPanel mailContacts;

    public Wow3EmailWritePanel writePanel;

    private string name;
    private string _uid;

    public void Awake()
    {
        UIEventListener.Get(gameObject).onClick = onClick;
    }

    public void show(WorldWarData.GetContactInfo info)
    {
        gameObject.SetActive(true);
        name = info.role_name;
        _uid = info.uid;

        nameTxt.text = info.role_name;
    }

    public void unshow(WorldWarData.AllianceMemberInfo info)
    {
        gameObject.SetActive(true);

        name = info.role_name;
        _uid = info.uid;

        nameTxt.text = info.role_name;
    }
    
    private void onClick(GameObject go)
    {
        // 音效
        SoundUtils.PlaySFX(SoundUtils.effect.click);

        if (go == gameObject)
        {
            // writePanel and mailContacts must both be set before a click.
            writePanel.showServerInfo(name, _uid, 1);
            mailContacts.gameObject.SetActive(false);
        }
    }

}
