// Stands in for Unity loading Kalahar's game scene: builds the scene the scripts expect, runs its frames
// in simulated time, turns typed commands into clicks and key presses, and shows what OnGUI draws as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program {

	/// <summary>
	/// Each simulated frame advances Time by this many seconds, so an Invoke one second ahead fires
	/// after 50 frames.
	/// </summary>
	const float frameTime = 0.02f;
	/// <summary>
	/// Size of the text screen; with the 800 by 480 screen, one column is 10 pixels wide and one
	/// row 20 pixels tall.
	/// </summary>
	const int columns = 80, rows = 24;
	public static string shown = "";

	public static void Main(string[] args) {
		buildScene(args);
		run();
		string line;
		// Reads a command, then runs frames until idle; stops when a scene asks for a level load
		// or input ends.
		while (Application.loadedLevelName == null && (line = Console.ReadLine()) != null) {
			command(line.Trim());
			run();
		}
		if (Application.loadedLevelName != null) Console.WriteLine(Application.loadedLevelName);
	}

	// Players A and B: "human", or the strength of a computer player
	public static void buildScene(string[] args) {
		Engine.Reset();
		shown = "";
		Screen.width = 800;
		Screen.height = 480;
		// Settings is made before the camera's components, whose Awake runs as each is added.
		Settings settings = new GameObject("Settings").AddComponent<Settings>();
		if (args.Length > 0) settings.playerA = player(args[0]);
		if (args.Length > 1) settings.playerB = player(args[1]);

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// With orthographicSize 3 and a 480-pixel screen there are 80 pixels per world unit, so
		// world x 4.3 lands at screen x 744.
		camera.transform.position = new Vector3(0, 10, 0);
		camera.AddComponent<Camera>().orthographicSize = 3;
		camera.AddComponent<GameManager>();
		GameEventPlayer eventPlayer = camera.AddComponent<GameEventPlayer>();
		eventPlayer.arrowUp = prefab("arrowUp");
		eventPlayer.arrowDown = prefab("arrowDown");
		eventPlayer.helpTexture = new Texture2D();
		camera.AddComponent<InputManager>();

		GameObject board = new GameObject("board");
		GameObject stone = prefab("stone");
		stone.tag = "Stone";
		stone.AddComponent<RandomColor>();
		board.AddComponent<Board>().stone = stone;
		board.AddComponent<MeshFilter>().mesh = new Mesh { bounds = new Bounds { size = new Vector3(1, 1, 0) } };
		board.AddComponent<ScaleBoard>();

		// A's trays along the bottom, left to right; B's along the top, right to left
		for (int i = 0; i < 6; i++) {
			// A's trays sit at screen y 144 (1.2 units of 80 pixels below the centre at 240) and
			// step 100 pixels, ten columns, apart.
			tray((TrayNumber)i, Side.PlayerA, -3.125f + i * 1.25f, -1.2f, 1);
			tray((TrayNumber)(7 + i), Side.PlayerB, 3.125f - i * 1.25f, 1.2f, 1);
		}
		tray(TrayNumber.aScore, Side.PlayerA, 4.3f, 0, 3);
		tray(TrayNumber.bScore, Side.PlayerB, -4.3f, 0, 3);
	}

	static AbstractPlayer player(string arg) {
		// Anything other than human must be a number; the invariant culture makes 6.5 parse the
		// same in every locale.
		return (arg == "human") ? new HumanPlayer() : new ComputerPlayer(float.Parse(arg, CultureInfo.InvariantCulture), false);
	}

	static GameObject prefab(string name) {
		GameObject go = new GameObject(name);
		// Made inactive before any component is added, so no Awake, Start or Update runs on it,
		// and tag and name searches skip it.
		go.SetActive(false);
		go.AddComponent<Renderer>();
		return go;
	}

	static void tray(TrayNumber number, Side side, float x, float z, float length) {
		GameObject go = new GameObject("tray");
		go.tag = "Tray";
		// Layer 8 is bit value 256 in a raycast's layer mask.
		go.layer = 8;
		go.transform.position = new Vector3(x, 0, z);
		go.AddComponent<BoxCollider>().size = new Vector3(1, 0.2f, length);
		Tray tray = go.AddComponent<Tray>();
		tray.number = number;
		tray.side = side;
	}

	// Runs frames until the game is idle, showing the screen each time it changes
	public static void run() {
		KalaharGame game = Camera.main.GetComponent<GameManager>().game;
		// At least one frame runs, so a click made by command is seen before the frame clears the
		// input.
		do {
			Engine.Frame(frameTime);
			string screen = render();
			if (screen != shown) {
				shown = screen;
				Console.WriteLine(new string('-', columns));
				Console.WriteLine(shown);
			}
		} while (Application.loadedLevelName == null && (Engine.pending || game.getEvents().Count > 0));
	}

	public static void command(string line) {
		GameObject tray = GameObject.FindGameObjectsWithTag("Tray").FirstOrDefault(t => t.name == line);
		if (tray != null) {
			Input.Click(Camera.main.WorldToScreenPoint(tray.transform.position));
		} else if (line == "help") {
			// GUI.Button flips y, so screen y 479 becomes GUI y 1, the top-left corner.
			Input.Click(new Vector3(1, Screen.height - 1, 0));
		} else if (line == "esc") {
			Input.Press(KeyCode.Escape);
		} else if (line == "click") {
			Input.Click(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		} else if (line.Length > 0) {
			Console.WriteLine("Commands: a1..a6, b1..b6, aScore, bScore, help, esc, click");
		}
	}

	// This frame's labels on a grid of characters, deepest first; boxes blank their area, black shadows are not shown
	static string render() {
		char[][] grid = Enumerable.Range(0, rows).Select(r => new string(' ', columns).ToCharArray()).ToArray();
		foreach (GUI.Drawn d in GUI.drawn.OrderByDescending(d => d.depth)) {
			int col = (int)(d.rect.x * columns / Screen.width), row = (int)(d.rect.y * rows / Screen.height);
			int width = Math.Max(1, (int)(d.rect.width * columns / Screen.width));
			// Boxes are tested first because they carry no style.
			if (!d.box && d.style.normal.textColor.Equals(Color.black)) continue;
			// A box 100 pixels tall becomes five rows of spaces that blank what deeper labels
			// drew.
			List<string> lines = d.box ? Enumerable.Repeat(new string(' ', width), (int)(d.rect.height * rows / Screen.height)).ToList() : wrap(d.text, width);
			foreach (string text in lines) {
				for (int i = 0; i < text.Length; i++) {
					if (row >= 0 && row < rows && col + i >= 0 && col + i < columns) grid[row][col + i] = text[i];
				}
				row++;
			}
		}
		// Trailing spaces and blank rows are dropped, and run compares this string with the last
		// one shown to decide whether to print.
		return string.Join("\n", grid.Select(r => new string(r).TrimEnd()).Where(r => r.Length > 0));
	}

	static List<string> wrap(string text, int width) {
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Split('\n')) {
			string line = "";
			foreach (string word in paragraph.Split(' ')) {
				// With width 10, after "the quick" (9) adding "brown" needs 15, so "brown" starts
				// a new line; a word longer than width is kept whole on its own line.
				if (line.Length > 0 && line.Length + 1 + word.Length > width) {
					lines.Add(line);
					line = word;
				} else {
					line = (line.Length > 0) ? line + " " + word : word;
				}
			}
			lines.Add(line);
		}
		return lines;
	}
}
