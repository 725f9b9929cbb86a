/*
 * Fills one wish entry's labels from a LuckCardWishInfo and picks a background sprite by its type.
 */
using UnityEngine;

public class LuckCardItem : BaseMonoBehaviour
{
    public UILabel contentTxt;
    public UILabel nameTxt;

    public UISprite typeBg;

    public ActivityData.LuckCardWishInfo _info;

    public void show(ActivityData.LuckCardWishInfo info)
    {
        _info = info;
        contentTxt.text = info.text;
        nameTxt.text = HeroConstants.getHeroName(info.role_name, info.quality);

        // Types 1 to 3 each set a sprite; any other type leaves the earlier spriteName unchanged.
        switch (info.type)
        {
            case 1:
                typeBg.spriteName = "lan";
                break;
            case 2:
                typeBg.spriteName = "huang";
                break;
            case 3:
                typeBg.spriteName = "feng";
                break;
            default:
                break;
        }
    }
}
