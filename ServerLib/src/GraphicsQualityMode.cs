/// <summary>
/// Byte-backed quality levels, ascending from LOW at zero to ULTRA at three.
/// </summary>
public enum GraphicsQualityMode : byte
{
	LOW,
	MEDIUM,
	HIGH,
	ULTRA
}
