/// <summary>
/// Byte-backed tutorial panel modes, numbered 0 (Blocked) through 5 (TapHelper) in declaration
/// order.
/// </summary>
public enum TutorialPanelMode : byte
{
	Blocked,
	Unblocked,
	Splash,
	Talk,
	Tap,
	TapHelper
}
