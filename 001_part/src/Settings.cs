using UnityEngine;

// The players of the game, chosen in the menu scene and read by GameManager from the GameObject named "Settings"
public class Settings : MonoBehaviour {

	public AbstractPlayer playerA = new HumanPlayer();
	public AbstractPlayer playerB = new ComputerPlayer(6, false);
}
