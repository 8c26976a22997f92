/// <summary>
/// The text gradients the dialogs share.
/// </summary>
public static class GlobTextureGradient
{
    public static int row = (int)TextGradient.STROKE;
}
