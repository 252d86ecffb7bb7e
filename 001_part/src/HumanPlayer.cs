/*
 * Human player: awaiting a move unlocks the InputManager GUI for input.
 */
using UnityEngine;

public class HumanPlayer : AbstractPlayer {
	
	public HumanPlayer() {		
	}

	public override bool computerPlayer() {
		return false;
	}

	public override void waitingForMove(KalaharGame game) {
		Camera.main.GetComponent<InputManager>().unlockGUI();	
	}
}
