/*
 * Checks KalaharGame's sowing, capture, game end and event recording, and ComputerPlayer's choice
 * of move. Each test reshapes the opening trays with set, makes a move, then compares trays, turn,
 * scores and recorded events.
 */
using System.Linq;
using Xunit;

// The rules of KalaharGame and the search of ComputerPlayer
public class GameTests {

	KalaharGame game = new KalaharGame();

	public GameTests() {
		game.start();
	}

	// Sets a tray to n stones and forgets the events of it
	void set(TrayNumber tray, int n) {
		// Removing first makes place set the count instead of adding to it; clearing the events
		// keeps them out of later assertions.
		game.change(tray, GameEventType.remove, 0);
		game.change(tray, GameEventType.place, n);
		game.getEvents().Clear();
	}

	int[] trays() {
		return Enumerable.Range(0, 14).Select(i => game.getTrayStones((TrayNumber)i)).ToArray();
	}

	[Fact]
	public void sowingSkipsTheOpponentsScoreTrayAndPassesTheTurn() {
		set(TrayNumber.a1, 14);
		// 14 stones fill a2 to aScore and b1 to b6, skip bScore, then reach a1 and a2; a2 ends at
		// 8, so there is no capture.
		game.makeMove(TrayNumber.a1);
		Assert.Equal(new[] { 1, 8, 7, 7, 7, 7, 1, 7, 7, 7, 7, 7, 7, 0 }, trays());
		Assert.Equal(Side.PlayerB, game.getMove());
	}

	[Fact]
	public void lastStoneInTheOwnScoreTrayKeepsTheTurn() {
		game.makeMove(TrayNumber.a1);
		Assert.Equal(Side.PlayerA, game.getMove());
		Assert.Equal(1, game.getAScore());
		Assert.Equal("Player A moves again", game.getEvents().Last().getMessage());
	}

	[Fact]
	public void lastStoneInAnEmptyOwnTrayCapturesTheOppositeTray() {
		set(TrayNumber.a1, 2);
		set(TrayNumber.a3, 0);
		// The last stone lands in the empty a3, so a3's 1 and b4's 6 make 7; Skip(3) passes over
		// the remove and two places of the sowing.
		game.makeMove(TrayNumber.a1);
		Assert.Equal(7, game.getAScore());
		Assert.Equal(0, game.getTrayStones(TrayNumber.a3));
		Assert.Equal(0, game.getTrayStones(TrayNumber.b4));
		Assert.Equal(Side.PlayerB, game.getMove());
		GameEventType[] tail = game.getEvents().Skip(3).Select(e => e.getType()).ToArray();
		Assert.Equal(new[] { GameEventType.remove, GameEventType.remove, GameEventType.place, GameEventType.message }, tail);
	}

	[Fact]
	public void aMoveFromAnEmptyTrayMovesNothingAndAsksAgain() {
		set(TrayNumber.a1, 0);
		int[] before = trays();
		game.makeMove(TrayNumber.a1);
		Assert.Equal(before, trays());
		Assert.Equal(Side.PlayerA, game.getMove());
		Assert.Equal(GameEventType.message, game.getEvents().Single().getType());
	}

	[Fact]
	public void whenASideRunsOutTheOtherSideSweepsAndTheResultIsGiven() {
		// A's only stone reaches aScore and empties A's side, so the game ends instead of giving
		// an extra move, and B's 36 stones are swept.
		for(int i = 0; i < 5; i++) set((TrayNumber)i, 0);
		set(TrayNumber.a6, 1);
		game.makeMove(TrayNumber.a6);
		Assert.True(game.isFinished());
		Assert.Equal(36, game.getBScore());
		Assert.Equal(0, game.getSideB(0));
		Assert.Equal("Player B wins, 36 to 1", game.getEvents().Last().getMessage());
	}

	[Fact]
	public void theEventsOfAMoveReplayIt() {
		// a3's 6 stones end in b2, so the turn passes with no message.
		game.makeMove(TrayNumber.a3);
		GameEvent[] events = game.getEvents().ToArray();
		Assert.Equal(GameEventType.remove, events[0].getType());
		Assert.Equal(TrayNumber.a3, events[0].getTray());
		Assert.Equal(6, events[0].getNumStones());
		Assert.All(events.Skip(1), e => Assert.Equal(GameEventType.place, e.getType()));
		Assert.Equal(6, events.Sum(e => e.getType() == GameEventType.place ? e.getNumStones() : 0));
	}

	[Fact]
	public void theComputerPlaysTheCaptureWhenItIsClearlyBest() {
		set(TrayNumber.a1, 2);
		set(TrayNumber.a3, 0);
		set(TrayNumber.b4, 20);
		// The capture puts b4's 20 and a3's 1 in aScore.
		new ComputerPlayer(2, false).waitingForMove(game);
		Assert.Equal(21, game.getAScore());
	}

	[Fact]
	public void theComputerTakesTheExtraMoveWhenItIsClearlyBest() {
		// Only a6 reaches aScore; every other tray drops onto a 1, with no capture.
		for(int i = 0; i < 6; i++) set((TrayNumber)i, 1);
		new ComputerPlayer(1, false).waitingForMove(game);
		Assert.Equal(Side.PlayerA, game.getMove());
		Assert.Equal(1, game.getAScore());
	}

	[Fact]
	public void initMakesACopyThatSharesNoState() {
		game.makeMove(TrayNumber.a1);
		KalaharGame copy = new KalaharGame();
		copy.init(game);
		Assert.Empty(copy.getEvents());
		// game left a3 at 7 after moving a1; the copy's a2 sowing raises only its own a3, and game
		// keeps its 8 events.
		copy.makeMove(TrayNumber.a2);
		Assert.Equal(7, game.getTrayStones(TrayNumber.a3));
		Assert.Equal(8, copy.getTrayStones(TrayNumber.a3));
		Assert.Equal(8, game.getEvents().Count);
	}
}
