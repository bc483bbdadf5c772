/*
 * Checks, through public statics and reflection on private members, the game rules the other tests
 * rely on. Each test rebuilds the scene first; since Scene clears ADS_NO_FILL, any no-fill setting
 * is made after it. The revive rows set the counters directly and force a game over. The ad tests
 * count log lines or read the debug text. The spawner test calls its private addObtacle 320 times
 * and compares the patterns it adds against the level lists read from its fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: revive eligibility, the video cache guard and its AdMob
/// fallback, revive and try again after a death in hero2's world, and the spawner's block order.</summary>
public class RuleTests
{
	/// <summary>
	/// Row four shows that cacheFailed alone does not block the offer; row five shows that an ad
	/// with no fill does. A score of 0 or an earlier offer also blocks it.
	/// </summary>
	[Theory]
	[InlineData(false, false, 0, 1, true)]
	[InlineData(false, false, 0, 0, false)]
	[InlineData(false, false, 1, 1, false)]
	[InlineData(false, true, 0, 1, true)]
	[InlineData(true, true, 0, 1, false)]
	public void ReviveIsOfferedOnlyWithAPointAnAdAndNoOfferYet(bool noFill, bool videoFailed, int offered, int score, bool popup)
	{
		Play.Scene("MainScene");
		// Set after Scene, which resets this variable to null.
		if (noFill) { Environment.SetEnvironmentVariable("ADS_NO_FILL", "1"); }
		Play.StartRun();
		Assert.Equal(noFill, ChartboostLorsaVik.cacheFailed);
		ChartboostLorsaVik.cacheFailed = videoFailed;
		ScoreScript.continueGameCount = offered;
		Play.Score.score = score;
		Play.Score.hero1.GetComponent<HeroScript>().GameOver();
		Play.Do("wait 1.1");
		Assert.Equal(popup, Play.Find("videoPopup(Clone)") != null);
		Assert.Equal(!popup, Play.Find("GameOverCanvas") != null);
		// Showing the offer sets the counter to 1; otherwise it keeps the value the test set.
		Assert.Equal(popup ? 1 : offered, ScoreScript.continueGameCount);
	}

	[Fact]
	public void VideoIsRequestedOnceUntilShownOrFailed()
	{
		Play.Scene("MainScene");
		Play.Do("wait 0.1");
		ChartboostLorsaVik video = ChartboostLorsaVik.getInstance();
		string log = Play.Printed(() => {
			video.cacheVideoRewarded();
			video.cacheVideoRewarded();
			video.showVideoRewarded();
			Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
			video.cacheVideoRewarded();
			video.cacheVideoRewarded();
		});
		// Of the two requests before the show, only one logs as cached, so a request while one is
		// held is skipped.
		Assert.Equal(1, Count(log, "[chartboost] cache rewarded video at Game Screen: cached"));
		// Both requests after the show reach the ad service, so a failed request does not block
		// the next one.
		Assert.Equal(2, Count(log, "[chartboost] cache rewarded video at Game Screen: no fill"));
	}

	[Fact]
	public void FailedVideoFallsBackToAdMobOnlyOnceTheOfferIsUp()
	{
		Play.Scene("MainScene");
		Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
		string log = Play.StartRun();
		Assert.Contains("no fill", log);
		Assert.DoesNotContain("forceShowAd", Play.Text("DebugText"));
		// A failed video alone does not switch to AdMob; only the show call made with
		// allowedToShowAd set does.
		Assert.False(ChartboostLorsaVik.showAdmob);
		ChartboostLorsaVik.allowedToShowAd = true;
		ChartboostLorsaVik.getInstance().showVideoRewarded();
		Assert.True(ChartboostLorsaVik.showAdmob);
		Assert.Equal("Admob: Ad not ready!", Play.Text("DebugText"));
		Play.Do("wait 1.05");
		Assert.Equal(-1, Play.Score.scrollBackgroundDirection);
		Assert.Null(Play.Find("Hero1"));
	}

	/// <summary>Jumps the first obstacle, switches to hero2 and lets it die at the next one in its world.</summary>
	static float DieAsHero2()
	{
		// Tap(1000) switches to hero2, which then runs until it dies; the returned x is where the
		// death happened.
		Play.Scene("MainScene");
		Play.StartRun();
		Play.JumpFirstObstacle();
		Assert.True(Play.Until(() => Play.Score.hero1.GetComponent<HeroScript>().grounded, 2));
		Play.Tap(1000);
		Assert.True(Play.Until(() => Play.Score.isGameOver, 5));
		Assert.True(Play.Score.hero2.GetComponent<HeroScript>().isVisible);
		return Utils.getXHero();
	}

	[Fact]
	public void ReviveAndTryAgainResumeAfterADeathInHero2sWorld()
	{
		float died = DieAsHero2();
		Play.Do("wait 1.1", "click Watch");
		Assert.True(Play.Until(() => !Play.Score.hero1.activeSelf, 4));
		Assert.True(Play.Until(() => Play.Score.hero1.activeSelf, 3));
		Play.Do("wait 0.3");
		// Revive puts hero1 about 25 units behind the death point, and it runs on from there.
		Assert.Equal(died - 25, Play.Hero1.x, 1);
		Assert.True(Play.Until(() => Play.Hero1.x > died - 22, 3));
		Assert.False(Play.Score.isGameOver);

		DieAsHero2();
		Play.Do("wait 1.1", "click No", "wait 1", "click TryAgain", "wait 0.8");
		float x = Play.Hero1.x;
		// Try again after declining the offer resumes running: hero1 gains more than 5 units
		// within 3 s.
		Assert.True(Play.Until(() => Play.Hero1.x > x + 5, 3));
	}

	/// <summary>
	/// Counts occurrences by splitting: "a x b x" split on "x" gives three pieces, so two.
	/// </summary>
	static int Count(string s, string part) { return s.Split(new[] { part }, StringSplitOptions.None).Length - 1; }

	static object Field(object o, string name)
	{
		// Reads an instance field by name whether it is public or private.
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	/// <summary>The obstacle names of each level of a block, as "27,26,27,28".</summary>
	static List<string> Levels(SpawnScript spawner, string block)
	{
		List<string> found = new List<string>();
		// Follows the block field, then its levels, then each level's obtacles, taking each
		// entry's name.
		foreach (object level in (IEnumerable)Field(Field(spawner, block), "levels")) {
			found.Add(string.Join(",", ((IEnumerable)Field(level, "obtacles")).Cast<object>().Select(o => (string)Field(o, "name"))));
		}
		return found;
	}

	[Fact]
	public void BlocksComeInTheOrderStringsOrderEachShuffledThenTheMixedPool()
	{
		Play.Scene("MainScene");
		Play.Do("wait 0.1");
		SpawnScript spawner = Play.Score.spawnGround.GetComponent<SpawnScript>();
		List<GameObject> placed = (List<GameObject>)Field(spawner, "listObs");
		MethodInfo add = typeof(SpawnScript).GetMethod("addObtacle", BindingFlags.Instance | BindingFlags.NonPublic);
		List<string> patterns = new List<string>();
		for (int i = 0; i < 320; i++) {
			int before = placed.Count;
			add.Invoke(spawner, null);
			// Only the entries added by this call are kept, and names are cut down so that
			// "otc27(Clone)" becomes "27", matching the level lists.
			patterns.Add(string.Join(",", placed.Skip(before).Select(g => g.name.Replace("(Clone)", "").Replace("otc", ""))));
		}
		// Each addObtacle call records one first x.
		Assert.Equal(patterns.Count, spawner.firstPosXOfLatestLevel.Count);
		int at = 0;
		foreach (string block in new[] { "level1", "level2", "level2a", "level3", "level4", "level5", "level6" }) {
			List<string> levels = Levels(spawner, block);
			// Each block's patterns must fill exactly the next run of calls; sorting both sides
			// lets the order inside a block be shuffled.
			Assert.Equal(levels.OrderBy(l => l), patterns.Skip(at).Take(levels.Count).OrderBy(l => l));
			at += levels.Count;
		}
		List<string> mixed = new[] { "level3", "level2a", "level4", "level5", "level6" }.SelectMany(b => Levels(spawner, b)).ToList();
		// After the fixed blocks, every pattern comes from the mixed pool and every pool pattern
		// shows up at least once in the remaining calls.
		Assert.Equal(mixed.Distinct().OrderBy(l => l), patterns.Skip(at).Distinct().OrderBy(l => l));
		// Each placed level starts strictly farther along x than the one before.
		Assert.True(spawner.firstPosXOfLatestLevel.Zip(spawner.firstPosXOfLatestLevel.Skip(1), (a, b) => b > a).All(up => up));
	}
}
