/*
 * Base fixture for the game tests. The constructor gives each test its own temp save folder
 * through GAME_DATA_DIR. It also clears the shared SaveLoad.game, turns off full screen, seeds
 * Unity's random generator and sends Debug output into log. Dispose undoes the log redirect and
 * deletes the folder. Load writes a configured Game to disk before starting a scene, and Fight
 * uses it to open fight scene 5. The input helpers set a key or axis, advance frames, then release
 * it. Because SaveLoad.game, Input and Debug.output are static and shared, the assembly attribute
 * runs tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test gets a fresh save folder and drives the scripts through the example host's scenes.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// The "N" format is 32 hex digits with no hyphens, so every fixture instance gets a distinct
	/// folder name.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "iroke-" + Guid.NewGuid().ToString("N"));
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		// Clearing the shared game keeps one test's in-memory save from leaking into the next.
		SaveLoad.game = null;
		Screen.fullScreen = false;
		// A fixed seed makes random picks repeat from run to run.
		UnityEngine.Random.InitState(7);
		// Tests can assert on lines logged here, such as the sound entry the title test looks for.
		Debug.output = log.Add;
	}

	public void Dispose()
	{
		Debug.output = Console.WriteLine;
		Directory.Delete(dir, true);
	}

	protected static void Title() { Host.Start(); }

	// Writes a save as the select screens leave it, then loads that build index.
	protected static void Load(int scene, Action<Game> setup)
	{
		SaveLoad.game = new Game();
		setup(SaveLoad.game);
		// The save is written before the scene starts, as a select screen leaves it; the setup
		// lambda starts from a default Game.
		SaveLoad.Save();
		Scenes.Register();
		Player.Start(scene);
	}

	protected static void Fight(int mode, string p1, string p2 = "", params string[] bosses)
	{
		Load(5, g =>
		{
			g.GameMode = mode;
			g.Player1Char = p1;
			g.Player2Char = p2;
			// An empty second character means a one-player select mode (1); otherwise two players
			// (2).
			g.PlayerSelectMode = p2 == "" ? 1 : 2;
			// Mode 1 ignores the bosses argument and uses the fixed four. Other modes pad with
			// empties and take the first four, so ("person_boo", "person_bow") gives boo, bow, "",
			// "".
			string[] b = mode == 1 ? new[] { "person_seohwang", "person_huger", "person_hahudon", "person_yupo" } : bosses.Concat(new[] { "", "", "", "" }).ToArray();
			g.Boss1Char = b[0]; g.Boss2Char = b[1]; g.Boss3Char = b[2]; g.Boss4Char = b[3];
		});
		Wait(0.1f);
	}

	protected static void Wait(float seconds) { Player.Run(seconds); }

	protected static void Press(KeyCode key)
	{
		Input.SetKey(key, true);
		// One frame with the key down is a single press; Hold keeps it down for a duration
		// instead.
		Player.Frame();
		Input.SetKey(key, false);
	}

	protected static void Hold(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		Wait(seconds);
		Input.SetKey(key, false);
	}

	// In vs the Horizontal axis walks the second player.
	protected static void MoveSecondPlayer(float axis, float seconds)
	{
		Input.SetAxis("Horizontal", axis);
		Wait(seconds);
		Input.SetAxis("Horizontal", 0f);
	}

	// The low-high command: down, up, then attack within half a second.
	protected static void LowHighCommand()
	{
		Hold(KeyCode.DownArrow, 0.02f);
		Hold(KeyCode.UpArrow, 0.02f);
		Press(KeyCode.Z);
	}

	protected static void Click(string button) { Assert.True(Host.Click(button), "no active button " + button); }

	protected static GameObject Obj(string name) { return GameObject.Find(name); }

	protected static bool Active(string name) { return GameObject.Find(name) != null; }

	protected static string Sprite(string name) { return Obj(name).GetComponent<tk2dSprite>().CurrentSpriteName; }

	protected static Game Saved()
	{
		var previous = SaveLoad.game;
		// Loading into a fresh Game and then restoring the previous one separates what reached
		// disk from what is only in memory.
		SaveLoad.game = new Game();
		SaveLoad.Load();
		Game saved = SaveLoad.game;
		SaveLoad.game = previous;
		return saved;
	}

	protected static GameController Controller { get { return Obj("GameController").GetComponent<GameController>(); } }

	protected static Person Fighter(string name)
	{
		// Spawned prefabs carry Unity's "(Clone)" suffix; returns null when no such fighter
		// exists.
		return Player.AllObjects().Where(o => o.name == name + "(Clone)").Select(o => o.GetComponent<Person>()).FirstOrDefault();
	}

	protected static IEnumerable<Person> Enemies()
	{
		// Objects without a Person are dropped, as is the main player.
		return Player.AllObjects().Select(o => o.GetComponent<Person>()).Where(p => p != null && !p.IsMainPlayer);
	}

	protected static float X(Person p) { return p.transform.position.x; }
}
