using System;
using System.Collections.Generic;

// The rules and state of a game of Kalah. Every change of a tray is recorded as a GameEvent,
// so that GameEventPlayer can replay the moves on the Board.
public class KalaharGame {

	int[] trays = new int[14];
	Side move;
	bool finished;
	List<GameEvent> events = new List<GameEvent>();
	AbstractPlayer playerA;
	AbstractPlayer playerB;

	public void setPlayerA(AbstractPlayer player) {
		playerA = player;
	}

	public void setPlayerB(AbstractPlayer player) {
		playerB = player;
	}

	public void start() {
		for(int i = 0; i < 14; i++) {
			trays[i] = (i == (int)TrayNumber.aScore || i == (int)TrayNumber.bScore) ? 0 : 6;
		}
		move = Side.PlayerA;
		finished = false;
		events.Clear();
	}

	// Makes this game a copy of other, without players or events
	public void init(KalaharGame other) {
		other.trays.CopyTo(trays, 0);
		move = other.move;
		finished = other.finished;
		events.Clear();
	}

	public void startGame() {
		message(name(move) + " begins");
	}

	// Called when all events are replayed, hands the turn to the player on move
	public void eventsReady() {
		player().waitingForMove(this);
	}

	public bool isWaitingForComputer() {
		return player().computerPlayer();
	}

	AbstractPlayer player() {
		return (move == Side.PlayerA) ? playerA : playerB;
	}

	// Reads, empties or adds to a tray; all but a read is recorded as an event
	public int change(TrayNumber tray, GameEventType type, int n) {
		int i = (int)tray;
		if (type == GameEventType.remove) {
			n = trays[i];
			trays[i] = 0;
			events.Add(new GameEvent(type, move, tray, n));
			return n;
		}
		if (type == GameEventType.place) {
			trays[i] += n;
			events.Add(new GameEvent(type, move, tray, n));
		}
		return trays[i];
	}

	public void makeMove(TrayNumber tray) {
		int first = (move == Side.PlayerA) ? 0 : 7;
		int score = first + 6;
		int t = (int)tray;
		if (t < first || t >= score || trays[t] == 0) {
			message("Pick a tray with stones");
			return;
		}
		int stones = change(tray, GameEventType.remove, 0);
		while (stones > 0) {
			t = (t + 1) % 14;
			if (t != (score + 7) % 14) { // skip the opponent's score tray
				change((TrayNumber)t, GameEventType.place, 1);
				stones--;
			}
		}
		if (t >= first && t < score && trays[t] == 1 && trays[12 - t] > 0) {
			int captured = change((TrayNumber)(12 - t), GameEventType.remove, 0) + change((TrayNumber)t, GameEventType.remove, 0);
			change((TrayNumber)score, GameEventType.place, captured);
			message(name(move) + " captures " + captured + " stones");
		}
		if (sideEmpty(0) || sideEmpty(7)) {
			sweep(0);
			sweep(7);
			finished = true;
			int a = getAScore(), b = getBScore();
			message(((a == b) ? "A draw, " : (a > b) ? "Player A wins, " : "Player B wins, ") + Math.Max(a, b) + " to " + Math.Min(a, b));
		} else if (t == score) {
			message(name(move) + " moves again");
		} else {
			move = (move == Side.PlayerA) ? Side.PlayerB : Side.PlayerA;
		}
	}

	bool sideEmpty(int first) {
		for(int i = first; i < first + 6; i++) {
			if (trays[i] > 0) return false;
		}
		return true;
	}

	// Moves the stones left on a side to its score tray
	void sweep(int first) {
		int stones = 0;
		for(int i = first; i < first + 6; i++) {
			if (trays[i] > 0) stones += change((TrayNumber)i, GameEventType.remove, 0);
		}
		if (stones > 0) change((TrayNumber)(first + 6), GameEventType.place, stones);
	}

	void message(string text) {
		events.Add(new GameEvent(GameEventType.message, text));
	}

	string name(Side side) {
		return (side == Side.PlayerA) ? "Player A" : "Player B";
	}

	public int getTrayStones(TrayNumber tray) {
		return trays[(int)tray];
	}

	public int getSideA(int i) {
		return trays[i];
	}

	public int getSideB(int i) {
		return trays[7 + i];
	}

	public int getAScore() {
		return trays[(int)TrayNumber.aScore];
	}

	public int getBScore() {
		return trays[(int)TrayNumber.bScore];
	}

	public Side getMove() {
		return move;
	}

	public bool isFinished() {
		return finished;
	}

	public List<GameEvent> getEvents() {
		return events;
	}
}
