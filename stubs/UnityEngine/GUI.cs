// Stand-in for Unity's engine: the immediate mode GUI, which keeps what each frame draws for the host to show.
using System.Collections.Generic;

namespace UnityEngine;

public static class GUI {
	public static int depth;

	public record Drawn(Rect rect, string text, int depth, bool box, GUIStyle style);

	// What this frame's OnGUI calls drew
	public static List<Drawn> drawn = new List<Drawn>();

	public static void Label(Rect position, string text, GUIStyle style) {
		drawn.Add(new Drawn(position, text, depth, false, style));
	}

	public static void Box(Rect position, string text) {
		drawn.Add(new Drawn(position, text, depth, true, null));
	}

	// True when this frame's click falls in position; GUI coordinates have y down
	public static bool Button(Rect position, string text, GUIStyle style) {
		float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
		return Input.GetMouseButtonDown(0) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
	}

	public static void DrawTexture(Rect position, Texture2D image) {
	}
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	public int fontSize;
	public bool wordWrap;

	public static implicit operator GUIStyle(string name) {
		return new GUIStyle();
	}
}

public class GUIStyleState {
	public Color textColor;
}

// A blank texture
public class Texture2D {
}
