// The console host: does Unity's part for the lobby scene, reading commands from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Builds the lobby scene, starts it, and turns each line of standard input into one engine call: a
// GUI event passed to Lobby.OnGUI, a run of UserData.Update frames, or a coin, experience or
// rewarded-video award. After each recognised command it prints the player's shown coins, level,
// experience and bar scale. An unknown or malformed line prints the command list instead.
Lobby lobby = LobbyScene.Build();
lobby.Start();
UserData user = lobby.userData.GetComponent<UserData>();
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float[] numbers = Array.ConvertAll(words, word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN);
	// The key is the first word plus the count of the words after it, and only when every word
	// after the first parses as a number; "win 500 5" gives "win 2", while "win 500 x" or an empty
	// line gives "" and falls to the help text.
	switch (words.Length > 0 && !Array.Exists(numbers[1..], float.IsNaN) ? words[0] + " " + (words.Length - 1) : "")
	{
		case "look 2":
		case "click 2":
			Event.current.type = words[0] == "look" ? EventType.Repaint : EventType.MouseDown;
			Event.current.mousePosition = new Vector2(numbers[1], numbers[2]);
			lobby.OnGUI();
			break;
		case "frames 1":
			// Every frame is a tenth of a second, so "frames 10" advances one second of game time.
			Time.deltaTime = 0.1f;
			for (int frame = 0; frame < numbers[1]; frame++)
				user.Update();
			break;
		case "win 2":
			user.AddCoins(numbers[1], true, (int)numbers[2]);
			break;
		case "exp 1":
			user.AddExperience(numbers[1]);
			break;
		case "rv 0":
			user.AddCoinsRV();
			break;
		default:
			Console.WriteLine("Commands: look X Y, click X Y, frames N, win AMOUNT SPEED, exp AMOUNT, rv");
			// The continue skips the status line, so only the help text prints.
			continue;
	}
	Console.WriteLine("Coins " + user.coinText.text + ", current coins " + user.currentCoins.text + ", level " + user.levelText.text + ", experience " + user.expText.text + ", bar " + user.expBar.transform.localScale.x);
}

// The lobby scene, built in code as the scene file would hold it.
public static class LobbyScene
{
	public static Lobby Build()
	{
		Screen.width = 1024;
		GameObject player = new GameObject { tag = "Player" };
		UserData user = player.AddComponent<UserData>();
		user.coinText = new GameObject().AddComponent<TextMesh>();
		user.levelText = new GameObject().AddComponent<TextMesh>();
		user.expText = new GameObject().AddComponent<TextMesh>();
		user.expBar = new GameObject().AddComponent<SpriteRenderer>();
		user.currentCoins = new GameObject().AddComponent<Text>();
		player.AddComponent<AudioSource>();
		user.audioInfo = new[] { new AudioInfo { clipName = "Coins", audioVolume = 100, audioClip = new AudioClip { name = "Coins" } } };
		Lobby lobby = new GameObject().AddComponent<Lobby>();
		lobby.userDataPrefab = player;
		lobby.buttonSize = new Vector2(100, 100);
		lobby.lockTexture = new Texture { name = "Lock" };
		lobby.lockSize = new Vector2(40, 40);
		lobby.slotData = new[] { Level("Fruits", 1), Level("Diamonds", 2), Level("Pirates", 3), Level("Egypt", 5), Level("Vegas", 8), Level("Ocean", 1), Level("ComingSoon", 1) };
		return lobby;
	}

	static LevelInfo Level(string sceneName, int levelToUnlock) => new LevelInfo { Icon = new Texture { name = sceneName + " Logo" }, sceneName = sceneName, levelToUnlock = levelToUnlock };
}
