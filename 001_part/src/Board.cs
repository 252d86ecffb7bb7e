/*
 * Keeps the on-screen stones in step with the game's per-tray counts. Start creates an empty stone
 * list and slot list for each of the fourteen trays, takes the game from the GameManager on the
 * main camera, and defers setup. setup creates stones into the shared hand list and hands them out
 * one at a time with place; empty moves a tray's stones back into hand, so callers empty one tray
 * and then place from hand into others. getPosition supplies each placed stone's spot from that
 * tray's slot list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Board : MonoBehaviour {
	
	KalaharGame game;
	public GameObject stone;
	/// <summary>
	/// Stone objects currently lying in each tray; a tray's count here decides in getPosition
	/// whether its slot list is rebuilt.
	/// </summary>
	Dictionary<TrayNumber, List<GameObject>> stones = new Dictionary<TrayNumber, List<GameObject>>();
	/// <summary>
	/// Unused slot offsets per tray, consumed one by one by getPosition and refilled only when the
	/// tray holds no stones.
	/// </summary>
	Dictionary<TrayNumber, List<Vector3>> positions = new Dictionary<TrayNumber, List<Vector3>>();
	/// <summary>
	/// Stones picked up but not yet placed; place takes from the front, while empty and setup
	/// append to the end.
	/// </summary>
	List<GameObject> hand = new List<GameObject>();
	
	// Use this for initialization
	void Start () {
		stones[TrayNumber.a1] = new List<GameObject>();
		stones[TrayNumber.a2] = new List<GameObject>();
		stones[TrayNumber.a3] = new List<GameObject>();
		stones[TrayNumber.a4] = new List<GameObject>();
		stones[TrayNumber.a5] = new List<GameObject>();
		stones[TrayNumber.a6] = new List<GameObject>();
		stones[TrayNumber.aScore] = new List<GameObject>();
		stones[TrayNumber.b1] = new List<GameObject>();
		stones[TrayNumber.b2] = new List<GameObject>();
		stones[TrayNumber.b3] = new List<GameObject>();
		stones[TrayNumber.b4] = new List<GameObject>();
		stones[TrayNumber.b5] = new List<GameObject>();
		stones[TrayNumber.b6] = new List<GameObject>();
		stones[TrayNumber.bScore] = new List<GameObject>();
		positions[TrayNumber.a1] = new List<Vector3>();
		positions[TrayNumber.a2] = new List<Vector3>();
		positions[TrayNumber.a3] = new List<Vector3>();
		positions[TrayNumber.a4] = new List<Vector3>();
		positions[TrayNumber.a5] = new List<Vector3>();
		positions[TrayNumber.a6] = new List<Vector3>();
		positions[TrayNumber.aScore] = new List<Vector3>();
		positions[TrayNumber.b1] = new List<Vector3>();
		positions[TrayNumber.b2] = new List<Vector3>();
		positions[TrayNumber.b3] = new List<Vector3>();
		positions[TrayNumber.b4] = new List<Vector3>();
		positions[TrayNumber.b5] = new List<Vector3>();
		positions[TrayNumber.b6] = new List<Vector3>();
		positions[TrayNumber.bScore] = new List<Vector3>();
		game = Camera.main.GetComponent<GameManager>().game;
		// Run setup 0.1 seconds later instead of now, so it comes after the Start of other scene
		// objects such as each Tray.
		Invoke("setup", 0.1f);
	}
	
	public void setup() {
		// Each tagged tray gets as many new stones as the game reports for it; each stone goes
		// into hand and is placed at once, so place sets its final position and rotation and hand
		// is empty again after each one.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Tray");
		foreach(GameObject go in gos) {
			TrayNumber nbr = go.GetComponent<Tray>().number;
			int num = game.getTrayStones(nbr);
			for(int i = 0; i< num; i++) {
				Vector3 pos = go.transform.position;
				pos.x += UnityEngine.Random.Range(-0.1f, 0.1f);
				pos.z += UnityEngine.Random.Range(-0.1f, 0.1f);
				GameObject instance = (GameObject)Instantiate(stone, pos, UnityEngine.Random.rotation);
				hand.Add(instance);
				place(go, 1);
			}
		}
	}
	
	public void empty(GameObject tray) {
		TrayNumber trayNumber = tray.GetComponent<Tray>().number;
		int i = 0;
		while(stones[trayNumber].Count > 0) {
			GameObject stone = stones[trayNumber][0];
			stones[trayNumber].Remove(stone);
			// Park each stone far off the board, one unit apart per stone (x = 1000, 1001, ...),
			// until place moves it back.
			stone.transform.position = new Vector3(1000 + i, 0, 0);			
			i++;
			hand.Add(stone);
		}
	}
	
	public void place(GameObject tray, int numStones) {
		TrayNumber trayNumber = tray.GetComponent<Tray>().number;
		for(int i=0;i<numStones;i++) {
			// hand must hold at least numStones stones; they leave from the front, so the first
			// stones emptied are the first placed.
			GameObject stone = hand[0];
				hand.RemoveAt(0);
			Vector3 position = getPosition(tray);
			stone.transform.position = position;
			stone.transform.rotation = UnityEngine.Random.rotation;
			stones[trayNumber].Add(stone);
		}
	}
	
	public Vector3 getPosition(GameObject tray) {
		TrayNumber trayNumber = tray.GetComponent<Tray>().number;
		List<Vector3> pos = positions[trayNumber];
		// An empty tray gets a fresh set of 75 slot offsets: 25 on the bottom layer (y 0), 25 one
		// layer up (y 1) and 25 on top (y 2).
		if (stones[trayNumber].Count == 0) {
			pos.Clear();
		
			// fyllga det liggande först..
			pos.Add(new Vector3(0, 0, 0));
			pos.Add(new Vector3(1, 0, 3));
			pos.Add(new Vector3(3, 0, -2));
			pos.Add(new Vector3(-2, 0, -3));
			pos.Add(new Vector3(-3, 0, 2));
			pos.Add(new Vector3(-1, 0, 6));
			pos.Add(new Vector3(5, 0, 4));
			pos.Add(new Vector3(6, 0, 0));
			pos.Add(new Vector3(5, 0, -5));
			pos.Add(new Vector3(0, 0, -6));
			pos.Add(new Vector3(-5, 0, -3));
			pos.Add(new Vector3(-6, 0, 2));
			pos.Add(new Vector3(-5, 0, 6));
			pos.Add(new Vector3(-2, 0, 9));
			pos.Add(new Vector3(2, 0, 8));
			pos.Add(new Vector3(6, 0, 7));
			pos.Add(new Vector3(9, 0, 3));
			pos.Add(new Vector3(9, 0, -2));
			pos.Add(new Vector3(9, 0, -6));
			pos.Add(new Vector3(5, 0, -9));
			pos.Add(new Vector3(0, 0, -10));
			pos.Add(new Vector3(-4, 0, -7));
			pos.Add(new Vector3(-9, 0, -4));
			pos.Add(new Vector3(-10, 0, 0));
			pos.Add(new Vector3(-9, 0, 5));
			
			// fylla lite på höjden..
			pos.Add(new Vector3(2, 1, 2));
			pos.Add(new Vector3(3, 1, 5));
			pos.Add(new Vector3(5, 1, 0));
			pos.Add(new Vector3(0, 1, -1));
			pos.Add(new Vector3(-1, 1, 4));
			pos.Add(new Vector3(1, 1, 8));
			pos.Add(new Vector3(7, 1, 6));
			pos.Add(new Vector3(8, 1, 2));
			pos.Add(new Vector3(7, 1, -3));
			pos.Add(new Vector3(2, 1, -4));
			pos.Add(new Vector3(-3, 1, -1));
			pos.Add(new Vector3(-4, 1, 4));
			pos.Add(new Vector3(-3, 1, 8));
			pos.Add(new Vector3(0, 1, 11));
			pos.Add(new Vector3(4, 1, 10));
			pos.Add(new Vector3(8, 1, 9));
			pos.Add(new Vector3(11, 1, 5));
			pos.Add(new Vector3(11, 1, 0));
			pos.Add(new Vector3(11, 1, -4));
			pos.Add(new Vector3(7, 1, -7));
			pos.Add(new Vector3(2, 1, -8));
			pos.Add(new Vector3(-2, 1, -5));
			pos.Add(new Vector3(-7, 1, -2));
			pos.Add(new Vector3(-8, 1, 2));
			pos.Add(new Vector3(-7, 1, 7));
			
			// topping new
			pos.Add(new Vector3(-2, 2, 1));
			pos.Add(new Vector3(-1, 2, 4));
			pos.Add(new Vector3(1, 2, -1));
			pos.Add(new Vector3(-4, 2, -2));
			pos.Add(new Vector3(-5, 2, 3));
			pos.Add(new Vector3(-3, 2, 7));
			pos.Add(new Vector3(3, 2, 5));
			pos.Add(new Vector3(4, 2, 1));
			pos.Add(new Vector3(3, 2, -4));
			pos.Add(new Vector3(-2, 2, -5));
			pos.Add(new Vector3(-7, 2, -2));
			pos.Add(new Vector3(-8, 2, 3));
			pos.Add(new Vector3(-7, 2, 7));
			pos.Add(new Vector3(-4, 2, 10));
			pos.Add(new Vector3(0, 2, 9));
			pos.Add(new Vector3(4, 2, 8));
			pos.Add(new Vector3(7, 2, 4));
			pos.Add(new Vector3(7, 2, -1));
			pos.Add(new Vector3(7, 2, -5));
			pos.Add(new Vector3(3, 2, -8));
			pos.Add(new Vector3(-2, 2, -9));
			pos.Add(new Vector3(-6, 2, -6));
			pos.Add(new Vector3(-11, 2, -3));
			pos.Add(new Vector3(-12, 2, 1));
			pos.Add(new Vector3(-11, 2, 6));
		}
		// Pick one of the first ten remaining slots (Range with ints excludes 10) and remove it so
		// no two stones share a slot; as slots are removed the window moves through the list, so
		// lower layers mostly fill first.
		int index = UnityEngine.Random.Range(0, 10);
		Vector3 p = pos[index];
		pos.RemoveAt(index);
		Vector3 position = tray.transform.position;
		// Offsets are scaled by 1/50 and jittered by up to 0.01; slot (5, 0, -5) lands about +0.1
		// in x, 0 in y and -0.1 in z from the tray's centre.
		position.x += p.x / 50f + UnityEngine.Random.Range(-0.01f, 0.01f);
		position.z += p.z / 50f + UnityEngine.Random.Range(-0.01f, 0.01f);
		position.y += p.y / 50f + UnityEngine.Random.Range(-0.01f, 0.01f);
		return position;
	}
}
