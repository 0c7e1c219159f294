/*
 * Drives the game through Example.Keys as a player would, then checks GameManager fields, GameUI
 * texts and bars, and console output. The constructor wires scene building and deletes stored
 * prefs, so each test starts as a first launch with no saved score. Play loads the game scene and
 * presses 's' then 't' to start and close the tutorial. Loading a scene clears pending coroutines,
 * but the clock is never reset between tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests {

	public GameTests(){
		SceneManager.Build = Example.Build;
		PlayerPrefs.DeleteAll();
	}

	static GameUI UI { get { return (GameUI)Object.FindObjectOfType(typeof(GameUI)); } }
	/// <summary>
	/// 'u' calls LimbChange(true), which these tests treat as right when TrueAnswer is zero or
	/// more, and 'd' as right otherwise.
	/// </summary>
	static string Right(GameManager gm){ return gm.TrueAnswer >= 0 ? "u" : "d"; }
	static string Wrong(GameManager gm){ return gm.TrueAnswer >= 0 ? "d" : "u"; }

	static GameManager Play(){
		SceneManager.LoadScene("Game");
		Example.Keys("st");
		return Example.Game;
	}

	/// <summary>
	/// Console output is captured only while the keys run, and the previous writer is restored
	/// afterwards.
	/// </summary>
	static string Printed(string keys){
		StringWriter w = new StringWriter();
		TextWriter o = System.Console.Out;
		System.Console.SetOut(w);
		Example.Keys(keys);
		System.Console.SetOut(o);
		return w.ToString();
	}

	[Fact]
	public void SplashLoadsGameAfterThreeSeconds(){
		SceneManager.LoadScene("Splash");
		Example.Keys("ww");
		Assert.Null(Example.Game);
		Example.Keys("w");
		Assert.NotNull(Example.Game);
	}

	[Fact]
	public void GameSceneStartsPausedWithCardAndBars(){
		SceneManager.LoadScene("Game");
		GameManager gm = Example.Game;
		Assert.NotNull(gm.GSD);
		Assert.StartsWith("Age ", UI.TCard.text);
		Assert.Equal("Errors 0/10", UI.TError.text);
		Example.Keys("ww");
		Assert.Equal(1f, UI.Timer.fillAmount);
		Assert.True(gm.StartGame.activeSelf);
	}

	[Fact]
	public void FirstLaunchShowsTutorialAndRestartKeepsTheFlag(){
		SceneManager.LoadScene("Game");
		GameManager gm = Example.Game;
		Example.Keys("su");
		Assert.True(gm.Tutorial.activeSelf);
		Assert.Equal(0, gm.Angel);
		Example.Keys("t");
		Assert.False(gm.Tutorial.activeSelf || gm.Pause);
		Example.Keys("h");
		Assert.True(gm.Tutorial.activeSelf && gm.Pause);
		Example.Keys("r");
		Assert.NotSame(gm, Example.Game);
		gm = Example.Game;
		Assert.True(gm.Pause && gm.StartGame.activeSelf);
		Example.Keys("s");
		Assert.False(gm.Tutorial.activeSelf || gm.Pause);
	}

	[Fact]
	public void AnswersScoreOrCountErrors(){
		GameManager gm = Play();
		Example.Keys("wwww" + Right(gm));
		Assert.Equal(18, gm.Score);
		Assert.Equal("Rights 1/10", UI.TTrue.text);
		Assert.True(gm.TrueIcon.activeSelf);
		Assert.Equal(1f, UI.Timer.fillAmount);
		Example.Keys(Wrong(gm));
		Assert.Equal("Errors 1/10", UI.TError.text);
		Assert.Equal(0, gm.Combo);
		Assert.Equal(2, gm.Angel + gm.Demon);
		Assert.EndsWith("Angels " + gm.Angel + " Demons " + gm.Demon, UI.TEarth.text);
	}

	[Fact]
	public void MaxTrueRightsLevelUpWithCappedCombo(){
		GameManager gm = Play();
		gm.MaxCombo = 5;
		for(int i = 0; i < 10; i++) Example.Keys(Right(gm));
		Assert.Equal(2, gm.Level);
		Assert.Equal(6, gm.Combo);
		Assert.True(gm.TLevel.transform.parent.gameObject.activeSelf);
		Assert.Equal("NEW LEVEL1", gm.TLevel.text);
		Assert.Equal(3, UI.TCard.text.Split('\n')[1].Split(' ').Length);
	}

	[Fact]
	public void CardAnswerIsTheSignedSumOfWhatItShows(){
		GameManager gm = Play();
		for(gm.Level = 1; gm.Level <= gm.MaxLevel + 3; gm.Level++){
			for(int n = 0; n < 20; n++){
				gm.CardFill();
				string[] lines = UI.TCard.text.Split('\n');
				int[][] v = lines.Skip(1).Select(l => l.Split(' ').Skip(1).Select(int.Parse).ToArray()).ToArray();
				Assert.Equal(Mathf.Min(gm.Level, gm.MaxLevel), v[0].Length);
				Assert.Equal(gm.Level > gm.MaxLevel ? 4 : 3, lines.Length);
				Assert.Equal(gm.TrueAnswer, v[0].Sum() - v[1].Sum() + v.Skip(2).SelectMany(e => e).Sum());
				Assert.NotEqual(0, gm.TrueAnswer);
			}
		}
	}

	[Fact]
	public void UnansweredCardCostsAnErrorAndChangesTheWorld(){
		GameManager gm = Play();
		Example.Keys("wwww");
		Assert.Equal(0.6f, UI.Timer.fillAmount, 3);
		Example.Keys("wwwwww");
		Assert.Equal("Errors 1/10", UI.TError.text);
		Assert.Equal(5, gm.EarthPeople);
		Assert.Equal(1, gm.Limb);
		Assert.Equal(1f, UI.Timer.fillAmount);
	}

	[Fact]
	public void GameOverKeepsBestScoreReportsItAndShowsAd(){
		GameManager gm = Play();
		Example.Keys(Right(gm));
		for(int i = 0; i < 10; i++) Example.Keys(Wrong(gm));
		Assert.Contains("Ad: video", Printed("w"));
		Assert.True(gm.EndGame.activeSelf);
		Assert.Single(gm.SupportDev, p => p.activeSelf);
		Assert.Equal(30, PlayerPrefs.GetInt("Score", 0));
		Assert.Contains("Score: 30", Printed("l"));
		Example.Keys(Right(gm));
		Assert.Equal(1, gm.CurrentTrue);
	}

	[Fact]
	public void NoAdsSkipsTheAdAndAHigherStoredScoreStays(){
		PlayerPrefs.SetInt("Score", 1000);
		GameManager gm = Play();
		gm.NoAds();
		Example.Keys(Right(gm));
		for(int i = 0; i < 10; i++) Example.Keys(Wrong(gm));
		Assert.DoesNotContain("Ad:", Printed("w"));
		Assert.True(gm.EndGame.activeSelf);
		Assert.Equal(1000, PlayerPrefs.GetInt("Score", 0));
	}
}
