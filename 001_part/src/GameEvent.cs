/*
 * Record of one game event: either stones counted in a side's tray or a text message; fields a
 * constructor doesn't set keep their defaults, such as number 0 and message null.
 */
using UnityEngine;

public class GameEvent {
	
	GameEventType type;
	Side side;
	TrayNumber tray;
	int number;
	string message;

	public GameEvent(GameEventType type, Side side, TrayNumber tray, int number) {
		this.type = type;
		this.side = side;
		this.tray = tray;
		this.number = number;
	}
	
	public GameEvent(GameEventType type, string message) {
		this.type = type;
		this.message = message;
	}

	public override string ToString() {
		return side + " " + type + " " + number + " in " + tray;
	}
	
	public GameEventType getType() {
		return type;
	}

	public TrayNumber getTray() {
		return tray;
	}
	
	public int getNumStones() {
		return number;
	}
	
	public string getMessage() {
		return message;
	}
}
