/// <summary>
/// Text helpers for tk2d text meshes.
/// </summary>
public static class tk2dTextMeshExpands
{
    /// <summary>
    /// Sets the text on one line. The font is missing headless, so the text has no measured width
    /// to scale down to; the text is set as it is.
    /// </summary>
    public static void scaledOneLineText(this tk2dTextMesh tm, string text)
    {
        tm.text = text;
    }

    /// <summary>
    /// Puts value into format's "{0}" in the gradient's colour, through tk2d's inline code "^N";
    /// the rest keeps the mesh's own gradient.
    /// </summary>
    public static void textWith2Colors(this tk2dTextMesh tm, string format, TextGradient gradient, string value)
    {
        tm.text = string.Format(format, string.Format("^{0}{1}^{2}", (int)gradient, value, tm.textureGradient));
    }

    // Puts arg0 into format's "{0}", value into "{1}" in the gradient's colour.
    public static void textWith2Colors(this tk2dTextMesh tm, string format, object arg0, TextGradient gradient, string value)
    {
        tm.text = string.Format(format, arg0, string.Format("^{0}{1}^{2}", (int)gradient, value, tm.textureGradient));
    }

    // Text that would be scaled down to fit max_height.
    public static void scaledManyLineText(this tk2dTextMesh tm, string text, float max_height)
    {
        tm.text = text;
    }
}
