/*
 * Replays the game's queued events on the board one at a time and draws the on-screen text and
 * help panel. Update takes the head of the event list every replayDelay seconds, turning remove
 * and place events into arrows and board changes and keeping message events for display. Once the
 * list has drained and the game is not finished, it tells the game to continue. When the computer
 * moves next, that happens after a one-second pause with a "Computer thinking" label. OnGUI draws
 * from the state Update leaves behind.
 */
using UnityEngine;

public class GameEventPlayer : MonoBehaviour {

	KalaharGame game;
	Board board;
	public float replayDelay = 0.3f;
	public float nextTime;
	public GameEvent currentEvent;
	public GameObject arrowUp;
	public GameObject arrowDown;	
	/// <summary>
	/// Set when an event is consumed, so the drained-queue handoff in Update runs once per batch
	/// rather than every frame.
	/// </summary>
	bool eventsPlayed = false;
	GameEvent persistentEvent = null;
	/// <summary>
	/// Counts down once per non-message event, so a message stays on screen for seven of them.
	/// </summary>
	int persistentLife = 0;
	bool waitingForComputer = false;
	
	GUIStyle background = new GUIStyle();
	GUIStyle foreground = new GUIStyle();
	public Texture2D helpTexture;
	GUIStyle helpStyle = new GUIStyle();
	bool displayHelp = false;
	
	void Start() {
		game = gameObject.GetComponent<GameManager>().game;
		board = GameObject.Find("board").GetComponent<Board>();
		background.normal = new GUIStyleState();
		background.normal.textColor = Color.black;
		// The font scales with screen height, so 920 pixels gives size 40.
		background.fontSize = Screen.height / 23;
		background.wordWrap = true;
		foreground.normal = new GUIStyleState();
		foreground.normal.textColor = Color.white;
		foreground.fontSize = Screen.height / 23;
		foreground.wordWrap = true;
	}
	
	public void Update() {
		nextTime -= Time.deltaTime;
		
		if(nextTime <= 0) {
			if (game.getEvents().Count > 0) {
				eventsPlayed = true;
				currentEvent = game.getEvents()[0];
				
				if (currentEvent.getType() == GameEventType.message) {
					persistentEvent = currentEvent;
					persistentLife = 7;				
				} else {
					persistentLife--;
					if (persistentLife <= 0) {
						persistentEvent = null;
					}
				}
				GameObject arrow = null;
				GameObject go = GameObject.Find(currentEvent.getTray().ToString());
				if (currentEvent.getType() == GameEventType.remove) { 
					arrow = (GameObject)Instantiate(arrowUp, go.transform.position+ Vector3.up, Quaternion.identity);
					arrow.renderer.material.color = Color.red;
					board.empty(go);
				} else if (currentEvent.getType() == GameEventType.place) {
					arrow = (GameObject)Instantiate(arrowDown, go.transform.position+ Vector3.up, Quaternion.identity);
					arrow.renderer.material.color = Color.green;
					board.place(go, currentEvent.getNumStones());
				} else if (currentEvent.getType() == GameEventType.message) {
					arrow = null;
				}
				if (arrow != null) {
					// Each arrow vanishes after one replay step.
					Destroy(arrow, replayDelay);
				}
				game.getEvents().RemoveAt(0);
				// Messages do not reset the timer, so the next event plays on the following frame.
				if (!(currentEvent.getType() == GameEventType.message)) {
					nextTime = replayDelay;
				}
			} else {
				currentEvent = null;
			}
		}
		// This check runs every frame, outside the timer, so the handoff happens as soon as the
		// last event has played.
		if (eventsPlayed && game.getEvents().Count == 0 && (!game.isFinished())) {
			if (game.isWaitingForComputer()) {
				waitingForComputer = true;
				// Control returns to the game only in playComputer, which also clears the thinking
				// label.
				Invoke("playComputer", 1.0f);
			} else {
				game.eventsReady();
				waitingForComputer = false;
			}
			eventsPlayed = false;
		}
	}

	public void playComputer() {
		waitingForComputer = false;
		game.eventsReady();
	}

	public void OnGUI() {
		GUI.depth = 10;
		int x = Screen.width / 3;
		int w = Screen.width / 3;
		int y = (Screen.height / 2) - (Screen.height / 10);

		if(waitingForComputer) {
			GUI.Label(new Rect(x+2, y+2, w, 20), "Computer thinking", background);
			GUI.Label(new Rect(x+1, y+1, w, 20), "Computer thinking", background);
			GUI.Label(new Rect(x, y, w, 20), "Computer thinking", foreground);						
		} else if(persistentEvent != null) {
			GUI.Label(new Rect(x+2, y+2, w, 20), persistentEvent.getMessage(), background);
			GUI.Label(new Rect(x+1, y+1, w, 20), persistentEvent.getMessage(), background);
			GUI.Label(new Rect(x, y, w, 20), persistentEvent.getMessage(), foreground);			
		}
		
		// The help button size follows the tray layout: a 1300x900 screen gives traySize 100,
		// spacing 300, borderX 100, borderY 100 and a 100-pixel button.
		int traySize = Mathf.Min(Screen.width / 13, Screen.height / 9);
		int traySpacing = traySize * 3;
		int borderX = (Screen.width - traySpacing * 3) / 4;
		int borderY = (Screen.height - traySpacing * 2) / 3;
		int helpSize = (borderX + borderY) / 2;
		
		if(GUIButtonTexture2D(new Rect(0, 0, helpSize, helpSize), helpTexture)) {
			displayHelp = !displayHelp;
		}
		
		if(displayHelp) {
			GUI.Box(new Rect(helpSize / 2, helpSize / 2, Screen.width - helpSize, Screen.height - helpSize), string.Empty);
			GUI.Box(new Rect(helpSize / 2, helpSize / 2, Screen.width - helpSize, Screen.height - helpSize), string.Empty);
			GUI.Box(new Rect(helpSize / 2, helpSize / 2, Screen.width - helpSize, Screen.height - helpSize), string.Empty);
			Shadowlabel(new Rect(helpSize, helpSize, Screen.width - helpSize *2, Screen.height - helpSize * 2), "* Players takes turns to sow until one of them runs out of stones.\n* The small trays at the bottom are yours.\n* The longer to your right are your score tray.\n* When it is your turn, select a tray to pick up the stones from it.\n* The game will \"sow\" them ccw around the board.\n* Your opponents score tray is skipped.\n* If you place your last stone in your score tray, you get to move again.\n* Place your last stone in one of your empty trays to capture stones from the opposing tray.\n* If one player have no more stones, the other player moves all his stones to his score tray.\n* The player with the most stones win.", 
				foreground, background); 	
		}			
    }	

    /// <summary>
    /// Draws the text twice in the background style, offset 2 and 1 pixels down-right, then in the
    /// foreground style at the given position, giving a drop shadow.
    /// </summary>
    public void Shadowlabel(Rect rect, string text, GUIStyle textFG, GUIStyle textBG) {
        rect.x += 2; rect.y += 2;
        GUI.Label(rect, text, textBG);  // Black background
        rect.x -= 1; rect.y -= 1;
        GUI.Label(rect, text, textBG);  // Black background
        rect.x -= 1; rect.y -= 1;
        GUI.Label(rect, text, textFG); // White foreground
    }

	public void killPersistent() {
		persistentEvent = null;
	}
	
	public bool GUIButtonTexture2D(Rect r, Texture2D t) {
	    GUI.DrawTexture(r, t);
	    // The empty style makes the button itself invisible, so only the texture drawn beneath it
	    // shows while clicks still register.
	    return GUI.Button(r, "", "");
	} 
	
	/// <summary>
	/// Lets other components check whether the help panel is open.
	/// </summary>
	public bool modalHelpVisible() { // Due to OnGui being called for multiple gameobjects..
		return displayHelp;	
	}
	
}
