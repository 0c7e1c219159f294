// The start: plays the engine's part, builds the scenes, turns typed keys into clicks and seconds, prints the screen.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using EasyMobile.Demo;

public static class Example {

	/// <summary>
	/// The game scene's manager. It is null while the splash scene is loaded, because Build clears
	/// it first and only sets it once a game scene is complete.
	/// </summary>
	public static GameManager Game;
	/// <summary>
	/// Holds every panel made since the last Build. Print lists the active ones by name.
	/// </summary>
	static List<GameObject> panels = new List<GameObject>();

	static GameObject Panel(string n, bool shown){
		GameObject g = new GameObject(n);
		g.SetActive(shown);
		panels.Add(g);
		return g;
	}
	static Text Label(string n){ return new GameObject(n).AddComponent<Text>(); }
	static Image Bar(string n){ return new GameObject(n).AddComponent<Image>(); }

	/// <summary>
	/// SceneManager.LoadScene calls this after it has emptied the live objects, so the statics are
	/// reset first. Any scene name other than "Splash" builds the game scene.
	/// </summary>
	public static void Build(string scene){
		Game = null;
		panels.Clear();
		if(scene == "Splash"){
			// GameTests expects this splash scene to be replaced by the game scene after three 'w'
			// keys.
			Panel("Splash", true).AddComponent<SceneChange>().NewLevel = "Game";
			return;
		}
		GameManager gm = new GameObject("GameManager").AddComponent<GameManager>();
		gm.Card = new GameManager.Cards{ Goodness = new int[gm.MaxLevel], Sin = new int[gm.MaxLevel] };
		gm.Tutorial = Panel("Tutorial", false);
		gm.StartGame = Panel("StartGame", true);
		gm.EndGame = Panel("EndGame", false);
		gm.SupportDev = new GameObject[]{ Panel("SupportDev1", false), Panel("SupportDev2", false) };
		gm.ErrorIcon = Panel("ErrorIcon", false);
		gm.TrueIcon = Panel("TrueIcon", false);
		gm.TLevel = Label("TLevel");
		// The level text hangs under the NewLevel panel, so Print shows it only while that panel
		// is active.
		gm.TLevel.transform.parent = Panel("NewLevel", false).transform;
		gm.ads = new GameObject("AdManager").AddComponent<AdManager>();
		new GameObject("GameServices").AddComponent<GameServicesDemo>();
		GameUI ui = new GameObject("GameUI").AddComponent<GameUI>();
		ui.TCard = Label("TCard");
		ui.TScore = Label("TScore");
		ui.TEarth = Label("TEarth");
		ui.TError = Label("TError");
		ui.TTrue = Label("TTrue");
		ui.Timer = Bar("Timer");
		ui.ErrorBar = Bar("ErrorBar");
		ui.TrueBar = Bar("TrueBar");
		ui.ComboBar = Bar("ComboBar");
		Game = gm;
	}

	/// <summary>
	/// Each character is one command, and unknown characters do nothing. 'w' advances the clock by
	/// one second and runs any coroutines that fall due, even on the splash screen. Game is read
	/// again for each character, because a 'w' can build the game scene and an 'r' can replace the
	/// manager.
	/// </summary>
	public static void Keys(string line){
		foreach(char c in line){
			if(c == 'w') Time.Pass(1);
			GameManager gm = Game;
			if(gm == null) continue;
			// 's' hides the start panel before starting the game.
			if(c == 's'){
				gm.StartGame.SetActive(false);
				gm.StartGameAwake();
			}
			if(c == 't') gm.TutroialChange(false);
			if(c == 'h') gm.TutroialChange(true);
			if(c == 'u') gm.LimbChange(true);
			if(c == 'd') gm.LimbChange(false);
			if(c == 'l') gm.ShowLeader();
			if(c == 'r') gm.RestartGame();
		}
	}

	static void Print(){
		foreach(GameObject g in panels){
			if(g.activeSelf) System.Console.WriteLine(g.name);
		}
		// A text is printed when it has no parent or its direct parent is active. Only one level
		// of parent is checked.
		foreach(Text t in Object.FindObjectsOfType(typeof(Text))){
			Transform p = t.transform.parent;
			if(p == null || p.gameObject.activeSelf) System.Console.WriteLine(t.gameObject.name + ": " + t.text);
		}
		// Fill amounts are printed with at most two decimals, so 0.6 prints as "0.6" and 1 prints
		// as "1".
		foreach(Image i in Object.FindObjectsOfType(typeof(Image))){
			System.Console.WriteLine(i.gameObject.name + ": " + i.fillAmount.ToString("0.##"));
		}
		System.Console.WriteLine();
	}

	/// <summary>
	/// Build must be set before the first LoadScene, which calls it. After that, each input line
	/// runs as keys and the screen is printed again, until input ends.
	/// </summary>
	public static void Main(){
		SceneManager.Build = Build;
		SceneManager.LoadScene("Splash");
		Print();
		string line;
		while((line = System.Console.ReadLine()) != null){
			Keys(line);
			Print();
		}
	}
}
