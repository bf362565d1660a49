/*
 * xUnit tests that drive the lobby through the same scene builder as the console host. They feed
 * it GUI events and UserData calls, then check the printed GUI lines, the loaded scenes, the shown
 * texts and the saved PlayerPrefs. The constructor first resets the shared static engine state and
 * sends Console output to a buffer. Gui clears that buffer, so each call returns only what one
 * OnGUI pass printed.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps its state in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The lobby scene as the host builds it, started afresh with no saved progress.
public class GameTests
{
	readonly StringWriter output = new StringWriter();
	readonly Lobby lobby;
	readonly UserData user;

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		// Destroy removes one Player from the scene list per pass, so the loop ends only when no
		// tagged object is left.
		for (GameObject player; (player = GameObject.FindWithTag("Player")) != null;)
			Object.Destroy(player);
		Console.SetOut(output);
		lobby = LobbyScene.Build();
		lobby.Start();
		user = lobby.userData.GetComponent<UserData>();
	}

	string Gui(EventType type, float x, float y)
	{
		output.GetStringBuilder().Clear();
		Event.current.type = type;
		Event.current.mousePosition = new Vector2(x, y);
		lobby.OnGUI();
		return output.ToString();
	}

	string Shown(UserData data) => data.coinText.text + " " + data.currentCoins?.text + " " + data.levelText.text + " " + data.expText.text + " " + data.expBar.transform.localScale.x;

	[Fact]
	public void ClickingAnUnlockedLevelLoadsItsSceneButALockedOneOrComingSoonNothing()
	{
		// (302, 345) is the centre of the first slot button, drawn at (252, 295, 100, 100). (407,
		// 345) is the centre of the second slot at x 357, whose level needs player level 2.
		Assert.Equal("LoadScene Fruits" + Environment.NewLine, Gui(EventType.MouseDown, 302, 345));
		Assert.Equal("", Gui(EventType.MouseDown, 407, 345));
		// With the icon renamed, the same click on the unlocked first slot now prints nothing.
		lobby.slotData[0].Icon.name = "ComingSoon Logo";
		Assert.Equal("", Gui(EventType.MouseDown, 302, 345));
		lobby.slotData[2].Icon = null;
		Assert.DoesNotContain("Pirates", Gui(EventType.Repaint, 0, 0));
	}

	[Fact]
	public void ALockedLevelShowsTheLockAndItsLevelUnderTheMouse()
	{
		string away = Gui(EventType.Repaint, 0, 0);
		Assert.Contains("Label Lock at (357, 295, 40, 40)", away);
		Assert.DoesNotContain("Label Lock at (252", away);
		Assert.DoesNotContain("Level 2", away);
		Assert.Contains("Label Level 2 at (357, 295, 100, 50)", Gui(EventType.Repaint, 407, 345));
	}

	[Fact]
	public void ArrowsPageByFiveLevelsWithinPagesZeroToFour()
	{
		// (95, 145) and (929, 145) hit the left and right arrows. One right click shows page 1,
		// where Ocean, the sixth level, takes the first slot.
		Gui(EventType.MouseDown, 95, 145);
		Gui(EventType.MouseDown, 929, 145);
		string second = Gui(EventType.Repaint, 0, 0);
		Assert.Contains("Button Ocean Logo at (252, 295, 100, 100)", second);
		Assert.DoesNotContain("Vegas", second);
		Assert.Equal("LoadScene Ocean" + Environment.NewLine, Gui(EventType.MouseDown, 302, 345));
		// From page 1, four right clicks stop at page 4 rather than 5, so three left clicks bring
		// back page 1 with Ocean first.
		for (int click = 0; click < 4; click++)
			Gui(EventType.MouseDown, 929, 145);
		for (int click = 0; click < 3; click++)
			Gui(EventType.MouseDown, 95, 145);
		Assert.Contains("Ocean Logo at (252", Gui(EventType.Repaint, 0, 0));
	}

	[Fact]
	public void StartTakesThePlayerInTheSceneElseWakesAnInstanceOfThePrefab()
	{
		Assert.Equal("1", user.levelText.text);
		Object.Destroy(lobby.userData);
		GameObject player = Object.Instantiate(new GameObject { tag = "Player" }, new Vector3(), new Quaternion());
		Lobby next = LobbyScene.Build();
		next.Start();
		Assert.Same(player, next.userData);
		Assert.Null(next.userDataPrefab.GetComponent<UserData>().coinText.text);
	}

	[Fact]
	public void AFirstStartSavesTheStartingProfileAndALaterOneLoadsTheSavedOne()
	{
		Assert.Equal((10000f, 1, 0f, 1000f), (PlayerPrefs.GetFloat("Coins"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetFloat("Experience"), PlayerPrefs.GetFloat("ExperienceToLevel")));
		user.AddCoins(500, false, 0);
		user.AddExperience(1500);
		UserData later = LobbyScene.Build().userDataPrefab.GetComponent<UserData>();
		later.currentCoins = null;
		later.Awake();
		// The coins show two decimals and the nulled current-coins text gives an empty field. The
		// 1,500 experience passes the 1,000 threshold, so the level is 2 and the next threshold is
		// 2,000.
		Assert.Equal("10,500.00  2 1,500 / 2,000 31.5", Shown(later));
		Assert.Contains("Total Coins Still UnAccessible", output.ToString());
	}

	[Fact]
	public void WinningCoinsSavesThemAndCountsUpOverFramesWithTheCoinSound()
	{
		user.AddCoins(500, true, 5);
		Assert.Equal(10500, PlayerPrefs.GetFloat("Coins"));
		Time.deltaTime = 0.1f;
		// One frame of 0.1 s raises the shown coins by 5, from 10,000 to 10,005. The next 100
		// frames cover the remaining 495.
		user.Update();
		Assert.Equal("10,005.00", user.coinText.text);
		AudioSource audio = user.GetComponent<AudioSource>();
		Assert.True(audio.isPlaying);
		Assert.Same(user.audioInfo[0].audioClip, audio.clip);
		for (int frame = 0; frame < 100; frame++)
			user.Update();
		Assert.Equal("10,500.00", user.coinText.text);
		// Without the animated flag, both texts jump straight to the new total.
		user.AddCoins(250, false, 5);
		Assert.Equal("10,750.00 10,750.00", user.coinText.text + " " + user.currentCoins.text);
	}

	[Fact]
	public void ExperienceRaisesTheLevelAtTheThresholdAndDoublesTheNext()
	{
		user.AddExperience(500);
		Assert.Equal("10,000.00 10,000.00 1 500 / 1,000 31.5", Shown(user));
		user.AddExperience(500);
		// Reaching exactly 1,000 raises the level and resets the bar to 0. The old threshold is
		// saved as LastLevelExperience, and the new one is 2,000.
		Assert.Equal("10,000.00 10,000.00 2 1,000 / 2,000 0", Shown(user));
		Assert.Equal((2, 1000f, 1000f, 2000f), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetFloat("Experience"), PlayerPrefs.GetFloat("LastLevelExperience"), PlayerPrefs.GetFloat("ExperienceToLevel")));
	}

	[Fact]
	public void ARewardedVideoAddsAThousandCoinsAtOnce()
	{
		user.AddCoinsRV();
		Assert.Equal("11,000.00 11,000.00", user.coinText.text + " " + user.currentCoins.text);
		Assert.Equal(11000, PlayerPrefs.GetFloat("Coins"));
	}
}
