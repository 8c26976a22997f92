/// <summary>
/// Puts the named sprites of the game's atlases on sprites.
/// </summary>
public class SpriteHelper : SingletonMonoBehaviour<SpriteHelper>
{
    /// <summary>
    /// Passes the name through unchanged, as setSpriteRuneLit also does.
    /// </summary>
    public void setSpriteMainLit(tk2dSlicedSprite sprite, string sprite_name)
    {
        sprite.SetSprite(sprite_name);
    }

    public void setSpriteStoneFromId(tk2dSlicedSprite sprite, byte stone_id)
    {
        // Appends the id's decimal digits, e.g. id 3 gives Stone_3.
        sprite.SetSprite("Stone_" + stone_id);
    }

    public void setSpriteIconById(tk2dSlicedSprite sprite, IconBtnsName icon_name)
    {
        // An enum joined to a string gives its member name, e.g. IconBtnsName.NO_ICON gives
        // Ic_NO_ICON.
        sprite.SetSprite("Ic_" + icon_name);
    }

    public void setSpriteRuneLit(tk2dSlicedSprite sprite, string sprite_name)
    {
        sprite.SetSprite(sprite_name);
    }

    // A hero's avatar.
    public void setSpriteAvaFromBIId(tk2dSlicedSprite sprite, BarrackItemId barrack_item_id)
    {
        // Likewise Ava_ plus the member name; a value with no named member gives its number
        // instead.
        sprite.SetSprite("Ava_" + barrack_item_id);
    }
}
