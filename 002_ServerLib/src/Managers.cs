/// <summary>
/// Hands out the managers that Starter creates.
/// </summary>
public static class Managers
{
    public static AudioManager audioManager()
    {
        return AudioManager.Instance;
    }

    public static DlgManager dlgManager()
    {
        return DlgManager.Instance;
    }

    public static ScnManager scnManager()
    {
        return ScnManager.Instance;
    }

    public static SpriteHelper spriteHelper()
    {
        return SpriteHelper.Instance;
    }

    public static TipManager tipManager()
    {
        return TipManager.Instance;
    }
}
