/// <summary>
/// Tray actions and messages; KalaharGame records place, remove and message events.
/// </summary>
public enum GameEventType {
	place, remove, read, message
}
