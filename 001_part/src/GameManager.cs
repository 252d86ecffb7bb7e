/*
 * Creates the game in Awake with the players chosen on the Settings object, then starts play 0.1
 * seconds later through startGame.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public KalaharGame game;
	// Use this for initialization
	void Awake ()  {
		game = new KalaharGame();
		Settings settings =  GameObject.Find("Settings").GetComponent<Settings>();
		game.setPlayerA(settings.playerA);
		game.setPlayerB(settings.playerB);
		game.start();
		Invoke("startGame", 0.1f);
		Debug.Log("Game manager started");
	}
	
	public void startGame() {
		game.startGame();
	}
}
