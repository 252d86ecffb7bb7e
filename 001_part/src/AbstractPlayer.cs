public abstract class AbstractPlayer {

	public abstract bool computerPlayer();

	// Called when it is this player's turn to move in game
	public abstract void waitingForMove(KalaharGame game);
}
