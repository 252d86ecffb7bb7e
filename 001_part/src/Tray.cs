/*
 * Marks a board tray with its number and side and draws its stone count over it. Start sizes both
 * fonts to a twentieth of screen height and names the object after its number; OnGUI reads the
 * count each GUI pass via change with read and 0.
 */
using UnityEngine;

public class Tray : MonoBehaviour {

	public TrayNumber number;
	public Side side;
	
	GUIStyle background = new GUIStyle();
	GUIStyle foreground = new GUIStyle();
	
	void Start() {
		background.normal = new GUIStyleState();
		background.normal.textColor = Color.black;
		background.fontSize = Screen.height / 20;
		foreground.normal = new GUIStyleState();
		foreground.normal.textColor = Color.white;
		foreground.fontSize = Screen.height / 20;
		gameObject.name = number.ToString();		
	}

	void OnGUI() {
		GUI.depth = 20;
		Vector3 p = Camera.main.WorldToScreenPoint(transform.position); 
		int v = Camera.main.GetComponent<GameManager>().game.change(number, GameEventType.read, 0);
		// Screen y counts from the bottom but GUI y from the top, hence Screen.height - p.y; two
		// black copies one pixel apart sit under a white one.
		GUI.Label(new Rect(p.x, Screen.height - p.y, 50, 20), v.ToString(), background);		
		GUI.Label(new Rect(p.x + 1, Screen.height - p.y + 1, 50, 20), v.ToString(), background);				
		GUI.Label(new Rect(p.x -1 , Screen.height - p.y - 1, 50, 20), v.ToString(), foreground);		
	}
}
