/// <summary>
/// Holds one string constant with the winner achievement id.
/// </summary>
public static class GPGSIds
{
	public const string achievement_winner = "ACHIEVEMENT_WINNER_ID";
}
