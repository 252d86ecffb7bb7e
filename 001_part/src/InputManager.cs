/*
 * Turns player clicks and key presses into moves and scene changes, and draws on-screen prompts.
 * Start takes the game from GameManager and the event player from the same object, then sizes
 * three text styles to the screen. Update handles leaving for the menu and, once unlockGUI has
 * opened input, raycasts a click onto a tray and plays that move for the side on turn, locking
 * input again. OnGUI draws a shadowed escape warning and, when no events are pending, a turn
 * prompt.
 */
using UnityEngine;

//Handles input from the player and possible actions
public class InputManager : MonoBehaviour {

	private KalaharGame game;
	private RaycastHit hit;
	private GameEventPlayer eventPlayer;
	private bool armEscape;
	/// <summary>
	/// Starts locked, so clicks make no move until unlockGUI is called; each accepted move locks it
	/// again.
	/// </summary>
	private bool guiLocked = true;
	
	/// <summary>
	/// Only colliders on layer 8 can be hit by the click raycast.
	/// </summary>
	private int layerMask = 1 << 8;

	private GUIStyle background = new GUIStyle();
	private GUIStyle foreground = new GUIStyle();
	private GUIStyle foregroundW = new GUIStyle();

	void Start () {
		this.game = this.gameObject.GetComponent<GameManager>().game;
		this.eventPlayer = this.gameObject.GetComponent<GameEventPlayer>();
		this.background.normal = new GUIStyleState();
		this.background.normal.textColor = Color.black;
		this.background.fontSize = (Screen.height/15);
		this.foreground.normal = new GUIStyleState();
		this.foreground.normal.textColor = Color.yellow;
		this.foreground.fontSize = (Screen.height/15);
		this.foregroundW.normal = new GUIStyleState();
		this.foregroundW.normal.textColor = Color.white;
		this.foregroundW.fontSize = (Screen.height/15);
	}

	void Update () {
		//Escape game
		if (Input.GetMouseButtonDown(0) && game.isFinished()) {
			Application.LoadLevel("menu_scene");
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// A first Escape only arms the warning; a second one, or any Escape after the game
			// ends, leaves. A click that reaches the raycast disarms it.
			if (this.armEscape || game.isFinished())
				Application.LoadLevel("menu_scene");
			else
				armEscape = true;
		}

		//Construct the ray
		if (!guiLocked && Input.GetMouseButtonDown(0) && ! this.eventPlayer.modalHelpVisible()) {
			this.armEscape = false;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast (ray, out hit, 100, layerMask)){
				Tray intersectedTray = hit.collider.gameObject.GetComponent<Tray>();
				// Clicks on trays of the side not on move are ignored.
				if(intersectedTray.side == game.getMove()){
					guiLocked = true;
					game.makeMove(intersectedTray.number);
				}

			}
			this.eventPlayer.killPersistent();
		}
	}

	public void unlockGUI()
	{
		this.guiLocked = false;
	}
	
	public void OnGUI()
	{
		if(armEscape){
			GUI.Label(new Rect(52,52,200,20),"Press back again to abandon game",this.background);
			GUI.Label(new Rect(51,51,200,20),"Press back again to abandon game",this.background);
			GUI.Label(new Rect(50,50,200,20),"Press back again to abandon game",this.foreground);
		}


		//Report the current state of play
		if (this.game.getEvents().Count == 0 && !this.game.isFinished() && !this.eventPlayer.modalHelpVisible()) {
			int sw = Screen.width/2;
			int sh = Screen.height / 14;
			int left = Screen.width/8;
			if(game.getMove() == Side.PlayerB){
				int top = Screen.height/30;
				// Black copies offset by one and two pixels under the white text give a drop
				// shadow.
				GUI.Label(new Rect(left + 2, top + 2, sw, sh), "Your move player B", this.background);
				GUI.Label(new Rect(left + 1, top + 1, sw, sh), "Your move player B", this.background);
				GUI.Label(new Rect(left, top, sw, sh), "Your move player B", this.foregroundW);
			}
			else{
				// Player A's prompt sits near the bottom, player B's near the top.
				int top = Screen.height - sh - Screen.height/30;
				GUI.Label(new Rect(left + 2, top + 2, sw, sh), "Your move player A", this.background);
				GUI.Label(new Rect(left + 1, top + 1, sw, sh), "Your move player A", this.background);
				GUI.Label(new Rect(left, top, sw, sh), "Your move player A", this.foregroundW);
			}
		}
	}
}
