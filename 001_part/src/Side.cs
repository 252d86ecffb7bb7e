/// <summary>
/// Whose turn it is; KalaharGame starts each game with PlayerA.
/// </summary>
public enum Side {
	PlayerA, PlayerB
}
