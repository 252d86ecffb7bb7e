/*
 * Drives the built scene through Program's commands and checks the game, the stone objects and
 * what is shown. start builds the scene for the given players, runs it and takes the game from the
 * GameManager on the main camera; play sends one command and runs again.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scene as the example builds and drives it
public class SceneTests {

	KalaharGame game;

	void start(params string[] players) {
		Program.buildScene(players);
		Program.run();
		game = Camera.main.GetComponent<GameManager>().game;
	}

	void play(string command) {
		Program.command(command);
		Program.run();
	}

	// The stone objects lying at a tray
	int stonesAt(GameObject tray) {
		// Matches on x and z only, within half a unit, so a stone's height does not count.
		return GameObject.FindGameObjectsWithTag("Stone").Count(s => Math.Abs(s.transform.position.x - tray.transform.position.x) < 0.5f && Math.Abs(s.transform.position.z - tray.transform.position.z) < 0.5f);
	}

	[Fact]
	public void aClickOnAnATraySowsItOnTheBoardAndTheComputerHandsTheTurnBack() {
		start();
		play("a3");
		// No events left means all were replayed, and A being on move again means the other player
		// has answered.
		Assert.Equal(0, game.getEvents().Count);
		Assert.Equal(1, game.getAScore());
		foreach (GameObject tray in GameObject.FindGameObjectsWithTag("Tray")) {
			Assert.Equal(game.getTrayStones(tray.GetComponent<Tray>().number), stonesAt(tray));
		}
		Assert.Equal(Side.PlayerA, game.getMove());
		Assert.Contains("Your move player A", Program.shown);
	}

	[Fact]
	public void aClickOnAnOpponentsTrayChangesNothing() {
		start();
		play("b1");
		Assert.Equal(6, game.getSideB(0));
		Assert.Equal(0, game.getAScore());
		Assert.Empty(game.getEvents());
	}

	[Fact]
	public void helpShowsAndHidesTheHelpText() {
		start();
		play("help");
		Assert.Contains("Players takes turns to sow", Program.shown);
		play("help");
		Assert.DoesNotContain("Players takes turns to sow", Program.shown);
	}

	[Fact]
	public void escapeTwiceAbandonsTheGame() {
		start();
		play("esc");
		Assert.Contains("Press back again", Program.shown);
		// The first press only shows the prompt.
		Assert.Null(Application.loadedLevelName);
		play("esc");
		Assert.Equal("menu_scene", Application.loadedLevelName);
	}
}
