// The engine's host part for the console: builds the scenes in code, runs the frames and feeds the
// clicks and collisions typed on standard input, one command a line (see README.md).
using System;
using System.Globalization;
using System.Reflection;
using GameProgress;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each line of standard input goes to Command in turn; ReadLine returns null at the end of
	/// input, which ends the loop.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while((line = Console.ReadLine()) != null)
			Command(line);
	}

	//Screen size from the arguments, 1280 800 when none; then the Menu is loaded
	public static void Start(string[] args)
	{
		// With the invariant culture, float.Parse reads "0.1" with a point and Show prints (0.400,
		// 0.210) the same way under any machine locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Only exactly two arguments set both sizes; with any other count both keep the defaults.
		Screen.width = args.Length == 2 ? int.Parse(args[0]) : 1280;
		Screen.height = args.Length == 2 ? int.Parse(args[1]) : 800;
		// The array's order fixes the level indices: Menu is 0 and is loaded first, CrocSelection
		// is 1 and Level is 2, for Application.loadedLevel and LoadLevel(int).
		Engine.Run(new[] { "Menu", "CrocSelection", "Level" }, Build);
	}

	public static void Command(string line)
	{
		// Runs of spaces yield no empty words; a blank line matches no case, and neither does an
		// unknown command, so nothing happens.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words.Length > 0 ? words[0] : "")
		{
			case "load":
				// LoadLevel only records the name; Flush then destroys the current scene and calls
				// Build at once, so no frame runs in between.
				Application.LoadLevel(words[1]);
				Engine.Flush();
				break;
			case "pref":
				PlayerPrefs.SetString(words[1], words[2]);
				break;
			case "click":
				// Three words give pixel coordinates; otherwise the click lands at the centre of
				// the named object's screen rect, e.g. rect (768, 226.8, 375, 135) gives (955.5,
				// 294.3).
				if(words.Length == 3)
					Engine.Click(float.Parse(words[1]), float.Parse(words[2]));
				else
				{
					Rect rect = Named(words[1]).GetComponent<GUITexture>().GetScreenRect();
					Engine.Click(rect.x + rect.width / 2, rect.y + rect.height / 2);
				}
				break;
			case "wait":
				// Seconds become whole frames of 1/60 s, rounded: wait 3 runs 180 frames and wait
				// 0.1 runs 6. The count ignores timeScale, which only scales each frame's delta.
				for(int frame = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); frame > 0; frame--)
					Engine.Frame();
				break;
			case "hit":
				Engine.Collide(Named(words[1]), Named(words[2]));
				break;
			case "turn":
				// The angle is in degrees about z; Show reads it back between 0 and 360, so -25
				// prints as 335.
				Named(words[1]).transform.rotation = Quaternion.Euler(0, 0, float.Parse(words[2]));
				break;
			case "show":
				Show();
				break;
		}
	}

	//Any object of the scene by name, active or not
	static GameObject Named(string name)
	{
		// Takes the first match in creation order, or null when no object has the name.
		return Engine.scene.Find(gameObject => gameObject.name == name);
	}

	static void Show()
	{
		foreach(GameObject gameObject in Engine.scene)
		{
			Vector3 position = gameObject.transform.position;
			string line = string.Format("{0} {1} ({2:0.000}, {3:0.000})", gameObject.name, gameObject.activeSelf ? "active" : "inactive", position.x, position.y);
			GUITexture texture = gameObject.GetComponent<GUITexture>();
			// An object without a GUITexture gets null here, which the bool conversion reads as
			// false.
			if(texture)
			{
				Rect rect = texture.GetScreenRect();
				line += string.Format(" rect ({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", rect.x, rect.y, rect.width, rect.height);
			}
			float angle = gameObject.transform.rotation.eulerAngles.z;
			if(angle != 0)
				line += string.Format(" leans {0:0.#}", angle);
			Console.WriteLine(line);
		}
		Console.WriteLine("timeScale {0} ComeFrom {1} LevelScore {2} TargetsFinished {3} LevelCompleted {4}", Time.timeScale, PlayerPrefs.GetString("ComeFrom"),
			PlayerPrefs.GetInt("LevelScore"), GameManager.TargetsFinished, GameManager.LevelCompleted);
	}

	//The scenes in code: Menu and Level; any other is not part of this project
	static void Build(string name)
	{
		if(name == "Menu")
		{
			new GameObject("Main Camera").tag = "MainCamera";
			// AddComponent runs Awake at once, so gameConfigs.mee is set before MenuHandler's
			// Awake runs.
			new GameObject("gameConfigs").AddComponent<gameConfigs>();
			MenuHandler menu = new GameObject("MenuHandler").AddComponent<MenuHandler>();
			//Settings and Store stand on screen clear of the other buttons, which start off screen
			foreach(FieldInfo field in typeof(MenuHandler).GetFields())
				if(field.FieldType == typeof(GUITexture))
				{
					Vector2 at = field.Name == "Settings" ? new Vector2(0.88f, 0.85f) : field.Name == "Store" ? new Vector2(0.88f, 0.7f) : new Vector2(-1.0f, -1.0f);
					field.SetValue(menu, Texture(field.Name, at.x, at.y));
				}
		}
		else if(name == "Level")
		{
			new GameObject("Main Camera").tag = "MainCamera";
			// PauseGame's Awake runs before these fields are set; its Start runs on the first
			// frame and finds them filled.
			PauseGame pause = new GameObject("PauseGame").AddComponent<PauseGame>();
			pause.PauseHUD = Texture("PauseHUD", 0.9f, 0.85f);
			pause.Resume = Texture("Resume", 0.3f, 0.4f);
			pause.Restart = Texture("Restart", 0.45f, 0.4f);
			pause.HomePause = Texture("HomePause", 0.6f, 0.4f);
			pause.PauseBoard = Texture("PauseBoard", 0.17f, 0.2f);
			pause.PauseTitle = Texture("PauseTitle", 0.3f, 0.75f);
			pause.Hiding = new GameObject("Hiding");
			// Targets is set after Awake has reset the statics; the two targets match the two
			// poles below.
			new GameObject("GameManager").AddComponent<GameManager>().Targets = 2;
			new GameObject("Pole1").AddComponent<PowerPoleEffect>();
			new GameObject("Pole2").AddComponent<PowerPoleEffect>();
			new GameObject("Magma Burst").AddComponent<ParticleSystem>();
			new GameObject("Player").tag = "Player";
			new GameObject("Rock");
		}
		else
			Console.WriteLine(name + " is not part of this project");
	}

	/// <summary>
	/// x and y are fractions of the screen: GetScreenRect multiplies them by its size, so (0.9,
	/// 0.85) on 1280 by 800 starts at (1152, 680).
	/// </summary>
	static GUITexture Texture(string name, float x, float y)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, 0);
		return gameObject.AddComponent<GUITexture>();
	}
}
