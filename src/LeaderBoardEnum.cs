/// <summary>
/// Leaderboards, each valued by its number.
/// </summary>
public enum LeaderBoardEnum {
	e_0_集めたネジの数 = 0
}
