using UnityEngine;

/// <summary>
/// Applies the graphics settings.
/// </summary>
public static class GraphicsQuality
{
    // Frame rate of each FPS slider step; -1 is unlimited.
    private static readonly int[] FPS_BY_STEP = { 30, 60, -1 };

    public static void setQualityMode(GraphicsQualityMode quality_mode)
    {
        Dbg.logFormat("GraphicsQuality.setQualityMode( {0} )", quality_mode);
    }

    public static void setQualityFPS(int step)
    {
        Application.targetFrameRate = FPS_BY_STEP[Mathf.Clamp(step, 0, FPS_BY_STEP.Length - 1)];
        Dbg.logFormat("GraphicsQuality.setQualityFPS( step {0} )   targetFrameRate {1}", step, Application.targetFrameRate);
    }
}
