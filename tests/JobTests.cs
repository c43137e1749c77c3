// The jobs of shared/jobs.md, played through the example's scenes and commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests {
	/// <summary>
	/// These are the expected beaker names for the twelve item names that Round gives. "drop " plus
	/// a value aims at the right beaker.
	/// </summary>
	static Dictionary<string, string> matter = new Dictionary<string, string> {
		["pen"] = "solid", ["ball"] = "solid", ["book"] = "solid", ["hat"] = "solid",
		["water"] = "liquid", ["juice"] = "liquid", ["milk"] = "liquid", ["tea"] = "liquid",
		["Helium"] = "gasses", ["watervapour"] = "gasses", ["Air"] = "gasses", ["nitrogen"] = "gasses" };
	/// <summary>
	/// xUnit builds a new instance for each test, so the captured output starts empty each time.
	/// </summary>
	StringWriter output = new StringWriter();

	string Play(int scene, params string[] commands) {
		// These static fields outlive both scene loads and tests. They are reset, and the kept
		// music object is destroyed, so a start scene makes and plays its music again.
		speakerAndMusicController.speakerHit = speakerAndMusicController.music_hit = false;
		if (MusicController.instance) {
			GameObject.Destroy(MusicController.instance.gameObject);
		}
		MusicController.instance = null;
		Console.SetOut(output);
		// In the stub, Debug.Log writes to the error stream. That stream is discarded so that only
		// the console lines are compared.
		Console.SetError(TextWriter.Null);
		Example.Load(scene);
		foreach (var command in commands) {
			Example.Command(command);
		}
		return output.ToString();
	}

	/// <summary>
	/// This uses the same choice as Example.Command, so the test inspects the item that the next
	/// drop will move. First throws if no such item is left.
	/// </summary>
	static objectScript Item() {
		return GameObject.FindObjectsOfType<objectScript>().First(o => o.gameObject.tag != "Finish");
	}

	static string ButtonSprite(string name) {
		return GameObject.Find(name).GetComponent<Image>().sprite.name;
	}

	[Fact]
	public void StartOpensTheRound() {
		Assert.EndsWith("sound click\nscene 1\n", Play(0, "click Start"));
		Assert.Single(GameObject.FindObjectsOfType<gameManager>());
	}

	[Fact]
	public void MusicPlaysOnceAcrossSceneLoads() {
		// The whole output is compared. Music plays after the first "scene 0" only, and not again
		// after Home, and one MusicController remains.
		Assert.Equal("scene 0\nmusic music plays\nsound click\nscene 1\nsound click\nscene 0\n", Play(0, "click Start", "click Home"));
		Assert.Single(GameObject.FindObjectsOfType<MusicController>());
	}

	[Fact]
	public void RoundSpawnsTheFirstShuffledItem() {
		Play(1);
		var item = Item();
		// The position is formatted by the stub's Vector3.ToString with two decimals.
		Assert.Equal("(-5.84, 4.12)", item.transform.position.ToString());
		Assert.Equal(item.value, item.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(matter[item.value], item.matter_value);
		Assert.Equal(0, item.gameIns.currentProblem);
	}

	[Fact]
	public void RightDropSinksCommitsAndSpawnsTheNext() {
		Play(1);
		var item = Item();
		Example.Command("drop " + item.matter_value);
		Assert.Equal("Finish", item.gameObject.tag);
		Assert.Equal(GameObject.Find(item.matter_value).transform.position.x, item.transform.position.x);
		// The placed item rests inside the beaker, which spans y -3.25 to 0.25.
		Assert.InRange(item.transform.position.y, -2.8f, -2.75f);
		Assert.EndsWith("sound right\n", output.ToString());
		Assert.Equal(1, item.gameIns.currentProblem);
		// The next item appears at the same spawn point.
		Assert.Equal("(-5.84, 4.12)", Item().transform.position.ToString());
	}

	[Fact]
	public void WrongDropGoesBack() {
		Play(1);
		var item = Item();
		// The first state that differs from the item's own gives a wrong beaker.
		Example.Command("drop " + matter.Values.First(m => m != item.matter_value));
		Assert.EndsWith("sound wrong\n", output.ToString());
		Assert.Equal("(-5.84, 4.12)", item.transform.position.ToString());
		Assert.Equal(0, item.gameIns.currentProblem);
	}

	[Fact]
	public void TwelveRightDropsEndTheRoundWithEachItemOnce() {
		Play(1);
		var seen = new HashSet<string>();
		for (int i = 0; i < 12; i++) {
			var item = Item();
			Assert.Equal(item.value, item.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal(matter[item.value], item.matter_value);
			seen.Add(item.value);
			Example.Command("drop " + item.matter_value);
		}
		Assert.Equal(matter.Keys.OrderBy(k => k), seen.OrderBy(k => k));
		// The round ends on the last right drop, and the end screen's lines follow "scene 2".
		Assert.EndsWith("sound right\nscene 2\nad interstitial loaded\nsound congrats\n", output.ToString());
	}

	[Fact]
	public void HelpBlocksDragsUntilClosed() {
		Play(1, "click Help");
		var item = Item();
		Example.Command("drop " + item.matter_value);
		Assert.True(item.gameIns.helpset);
		Assert.NotNull(GameObject.Find("Help"));
		Assert.Equal("(-5.84, 4.12)", item.transform.position.ToString());
		Example.Command("click Close");
		Assert.False(item.gameIns.helpset);
		Assert.Null(GameObject.Find("Help"));
		// Only two alert sounds follow the scene line, so the blocked drop played neither a right
		// nor a wrong sound.
		Assert.EndsWith("scene 1\nsound alert\nsound alert\n", output.ToString());
	}

	[Fact]
	public void HomeGoesToTheStartScreen() {
		Assert.EndsWith("sound click\nscene 0\nmusic music plays\n", Play(1, "click Home"));
	}

	[Fact]
	public void SpeakerSwitchSilencesEffectsInTheNextScene() {
		// The switch still plays its mouseClick. "scene 1" then follows with no "sound click",
		// because Start's click was silenced.
		Assert.EndsWith("sound mouseClick\nscene 1\n", Play(0, "click Speaker", "click Start"));
		Assert.Equal("wrong_speaker", ButtonSprite("Speaker"));
		Example.Command("click Speaker");
		Assert.Equal("right_speaker", ButtonSprite("Speaker"));
		Example.Command("click Home");
		Assert.EndsWith("sound click\nscene 0\n", output.ToString());
	}

	[Fact]
	public void MusicSwitchStopsAndRestartsTheMusic() {
		// The music stops, but Start's click effect still plays.
		Assert.EndsWith("music stops\nsound click\nscene 1\n", Play(0, "click MusicButton", "click Start"));
		Assert.Equal("wrong_music", ButtonSprite("MusicButton"));
		Example.Command("click MusicButton");
		Assert.Equal("right_music", ButtonSprite("MusicButton"));
		Assert.EndsWith("sound mouseClick\nmusic music plays\n", output.ToString());
	}

	[Fact]
	public void EndScreenButtons() {
		Assert.EndsWith("sound navigation\nopen http://www.learning-games.example/math/\nsound click\nscene 1\n", Play(2, "click MoreActivities", "click PlayAgain"));
	}

	[Fact]
	public void FinishedItemCannotBeDraggedAgain() {
		Play(1);
		var item = Item();
		Example.Command("drop " + item.matter_value);
		var at = item.transform.position;
		// Raw frames are used here because Example.Command would pick the next unplaced item. The
		// placed item is pressed, dragged to (0, 3) and released.
		Input.mousePosition = at;
		Player.mouseHeld = true;
		Player.Frame();
		Input.mousePosition = new Vector3(0, 3, 0);
		Player.Frame();
		Player.mouseHeld = false;
		Player.Frame();
		Assert.Equal(at, item.transform.position);
		Assert.DoesNotContain("sound wrong", output.ToString());
	}
}
