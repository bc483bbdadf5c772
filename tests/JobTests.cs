/*
 * Each test plays one job of the game through the host's scenes: it loads a scene with Play.Scene
 * or Play.Process, advances time and input with Play.Do commands, then checks objects, texts,
 * alphas and the console lines the stubs print. Many checks bracket a moment between two waits, so
 * a change to a duration, a delay or the frame step can move an event out of its window. String
 * checks match the stubs' formats, such as the analytics stub's "[analytics] event category action
 * label value". Objects reached through statics (iTween's running list, the object pools, the
 * PlayGamesPlatform instance) outlive a single test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One short test a job of JOBS.md, played through the host's scenes.</summary>
public class JobTests
{
	/// <summary>
	/// Brackets the fade: fully opaque at 1.98 s, part way at 2.10 s and gone by 2.30 s, so the
	/// fade has to start after 1.98 s and finish before 2.30 s; the third argument 2 compares to
	/// two decimal places.
	/// </summary>
	[Fact]
	public void Job01_SplashFadesOutBetweenTwoAndTwoAndAQuarterSeconds()
	{
		Play.Scene("StoryScene");
		Play.Do("wait 1.98");
		Assert.Equal(1f, Play.Alpha("SplashCanvas"), 2);
		Play.Do("wait 0.12");
		Assert.InRange(Play.Alpha("SplashCanvas"), 0.05f, 0.95f);
		Play.Do("wait 0.2");
		Assert.Equal(0f, Play.Alpha("SplashCanvas"), 2);
	}

	/// <summary>
	/// On a first launch FirstFrame starts hidden and is full by 3.1 s, with story1 played while
	/// SecondFrame is not yet full; story2 follows one second later.
	/// </summary>
	[Fact]
	public void Job02_FirstLaunchTellsTheStoryThenLoads()
	{
		Play.Scene("StoryScene");
		Play.Do("wait 0.1");
		Assert.Equal(0f, Play.Alpha("FirstFrame"));
		Play.Do("wait 3");
		Assert.Equal(1f, Play.Alpha("FirstFrame"));
		Assert.True(Play.Alpha("SecondFrame") < 1f);
		Assert.Equal("story1", Play.Get<AudioSource>("FirstFrame").lastPlayed.name);
		Play.Do("wait 1");
		Assert.Equal("story2", Play.Get<AudioSource>("SecondFrame").lastPlayed.name);
		Assert.True(Play.Until(() => Play.Alpha("MeetToiletFrame") == 1f, 5));
		// Once MeetToiletFrame is full, the scene is still StoryScene 1.9 s on and LoadScene 0.2 s
		// after that, so the hand-off lands in the 1.9 to 2.1 s window.
		Play.Do("wait 1.9");
		Assert.Equal("StoryScene", Engine.CurrentScene);
		Play.Do("wait 0.2");
		Assert.Equal("LoadScene", Engine.CurrentScene);
	}

	/// <summary>
	/// With playcount=2 the story is skipped: SecondFrame is already full at 1 s, FirstFrame's
	/// audio never played, and LoadScene takes over between 1.9 and 2.1 s.
	/// </summary>
	[Fact]
	public void Job03_RepeatPlayerSkipsTheStory()
	{
		Play.Scene("StoryScene", "playcount=2");
		Play.Do("wait 1");
		Assert.Equal(1f, Play.Alpha("SecondFrame"));
		Assert.Null(Play.Get<AudioSource>("FirstFrame").lastPlayed);
		Play.Do("wait 0.9");
		Assert.Equal("StoryScene", Engine.CurrentScene);
		Play.Do("wait 0.2");
		Assert.Equal("LoadScene", Engine.CurrentScene);
	}

	[Fact]
	public void Job04_LoadScreenFadesInThenLoadsMainScene()
	{
		Play.Scene("LoadScene");
		// Do returns what was printed during its commands, where the analytics screen line has to
		// appear. At 0.26 s the text is mid-fade (alpha 0.3 to 0.7), full by 1.46 s, and MainScene
		// replaces LoadScene between 1.46 and 1.66 s.
		string log = Play.Do("wait 0.26");
		Assert.Contains("[analytics] screen LoadScene", log);
		Assert.InRange(Play.Alpha("LoadingText"), 0.3f, 0.7f);
		Play.Do("wait 1.2");
		Assert.Equal(1f, Play.Alpha("LoadingText"));
		Assert.Equal("LoadScene", Engine.CurrentScene);
		Play.Do("wait 0.2");
		Assert.Equal("MainScene", Engine.CurrentScene);
	}

	[Fact]
	public void Job05_HomeScreen()
	{
		Play.Scene("MainScene");
		// The log is gathered over three waits because the screen lines may print at any point in
		// the first 1.6 s. At 0.02 s the logo is still above y 3.5 and Start is scaled past 2; by
		// 1.6 s they have settled at 3 and 1 (one decimal) and the music has risen from under 0.2
		// to full volume.
		string log = Play.Do("wait 0.02");
		Assert.True(Play.Find("Logo").transform.position.y > 3.5f);
		Assert.True(Play.Find("Start").transform.localScale.x > 2f);
		log += Play.Do("wait 0.08");
		Assert.True(Play.Get<AudioSource>("Main Camera").volume < 0.2f);
		log += Play.Do("wait 1.5");
		Assert.Equal(3f, Play.Find("Logo").transform.position.y, 1);
		Assert.Equal(1f, Play.Find("Start").transform.localScale.x, 1);
		Assert.Equal(1f, Play.Get<AudioSource>("Main Camera").volume);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPlaying);
		Assert.Null(Play.Find("ScorePanel"));
		// Exactly one of the three themes is present.
		Assert.Single(new[] { "NightTheme", "SeaTheme", "SnowTheme" }, t => Play.Find(t) != null);
		Assert.NotNull(Play.Find("Line"));
		Assert.Contains("[analytics] screen HomeScreen", log);
		Assert.Contains("[analytics] screen PlayScene", log);
		// Social.Active has to be the PlayGamesPlatform singleton, and the sign-in callback, which
		// the stub always calls with true, has to have left "Auth Success" on screen.
		Assert.Same(GooglePlayGames.PlayGamesPlatform.Instance, Social.Active);
		Assert.Equal("Auth Success", Play.Text("DebugText"));
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(60, Application.targetFrameRate);
	}

	[Fact]
	public void Job06_FirstStartOfASession()
	{
		// The assertions below expect each "show" command to print the object as its name, " ("
		// and its position, and to print nothing for one that is missing.
		string log = Play.Process("MainScene", "", null, "wait 0.1", "click Start", "wait 0.5", "show Hero1", "show Logo",
			"press 300 300", "wait 0.1", "release", "wait 1.5", "show ScorePanel", "show TutorialText",
			"press 300 300", "wait 0.02", "release", "wait 0.5", "show ScoreText", "show BtnLeft", "show BtnRight");
		// beforeTap ends at the second press, the one followed by "wait 0.02", so Hero1, Logo and
		// ScorePanel are never printed while the tutorial text waits for that tap.
		string beforeTap = log.Substring(0, log.IndexOf("> press 300 300\n> wait 0.02"));
		Assert.DoesNotContain("Hero1 (", beforeTap);
		Assert.DoesNotContain("Logo (", beforeTap);
		Assert.DoesNotContain("ScorePanel (", beforeTap);
		Assert.Contains("TutorialText (0.00, 0.00, 0.00) text=\"TAP TO CONTINUE\"", beforeTap);
		Assert.Contains("ScoreText (0.00, 0.00, 0.00) text=\"0\"", log);
		Assert.Contains("BtnLeft (", log);
		Assert.Contains("BtnRight (", log);
		// Category game, action and label playCount, value 1: the first play of the session.
		Assert.Contains("[analytics] event game playCount playCount 1", log);
		Assert.Contains("[chartboost] cache rewarded video", log);
		Assert.Contains("[admob] load", log);
		Assert.Contains("[analytics] event Monetise AdmobFullPreloaded", log);
		// Searched only from the first [prefs] line on, so playcount=1 has to be in what was
		// saved, not merely earlier in the log.
		Assert.Contains("playcount=1", log.Substring(log.IndexOf("[prefs]")));
	}

	[Fact]
	public void Job07_RunAndLevel()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		float x = Play.Hero1.x;
		float offset = Play.Get<Renderer>("ScrollingBackground").material.mainTextureOffset.x;
		// In one second hero1 advances 10 units (whole units), the camera stays 5 ahead of it (one
		// decimal) and the background texture scrolls forward.
		Play.Do("wait 1");
		Assert.Equal(x + 10f, Play.Hero1.x, 0);
		Assert.Equal(Play.Hero1.x + 5f, Camera.main.transform.position.x, 1);
		Assert.True(Play.Get<Renderer>("ScrollingBackground").material.mainTextureOffset.x > offset);
		// The ground lines already reach at least 50 units past the hero.
		float groundEnd = Program.All().Where(g => g.name == "Line").Max(g => g.GetComponent<LineRenderer>().positions[1].x);
		Assert.True(groundEnd >= Play.Hero1.x + 50f);
		// The check relies on Program.All() listing obstacles in placement order: the first four
		// active ones are otc27, otc26, otc27, otc28, 7 units apart, with "(Clone)" removed from
		// the instantiated names.
		GameObject[] placed = Program.All().Where(g => g.name.StartsWith("otc") && g.activeInHierarchy).ToArray();
		Assert.Equal(new[] { "otc27", "otc26", "otc27", "otc28" }, placed.Take(4).Select(g => g.name.Replace("(Clone)", "")));
		Assert.Equal(new[] { 0f, 7f, 14f, 21f }, placed.Take(4).Select(g => g.transform.position.x - placed[0].transform.position.x));
	}

	[Fact]
	public void Job08_JumpClearsAnObstacleAndOnlyFromTheGround()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		Play.Tap(300);
		Play.Do("wait 0.2");
		// vy is read 0.2 s after the first tap; the mid-air tap that follows must not add a jump,
		// so vertical velocity has only kept falling.
		float vy = Play.Score.hero1.GetComponent<Rigidbody2D>().velocity.y;
		Assert.True(Play.Hero1.y > 1.8f);
		Play.Tap(300);
		Assert.True(Play.Score.hero1.GetComponent<Rigidbody2D>().velocity.y < vy);
		// Held for 150 frames, the hero jumps again each time it lands; a jump is counted on each
		// frame where upward velocity begins, and at least three are needed.
		Play.Do("press 300 300");
		int jumps = 0;
		bool up = false;
		for (int i = 0; i < 150; i++) {
			Engine.StepOnce();
			bool rising = Play.Score.hero1.GetComponent<Rigidbody2D>().velocity.y > 0;
			if (rising && !up) { jumps++; }
			up = rising;
		}
		Play.Do("release");
		Assert.True(jumps >= 3);
		// Jumping over the first otc27 keeps the run alive and scores at least one point.
		GameObject first = Program.All().First(g => g.name == "otc27(Clone)");
		Play.JumpOver(first.transform.position.x);
		Assert.False(Play.Score.isGameOver);
		Assert.True(Play.Score.score >= 1);
	}

	[Fact]
	public void Job09_SwitchWorlds()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		HeroScript h1 = Play.Score.hero1.GetComponent<HeroScript>(), h2 = Play.Score.hero2.GetComponent<HeroScript>();
		Play.Tap(300);
		Play.Do("wait 0.1");
		// A right-side tap just 0.1 s after a jump leaves hero1 shown, so the switch waits while
		// hero1 is in the air; after landing the same tap switches to hero2.
		Play.Tap(1000);
		Assert.True(h1.isVisible);
		Play.Do("wait 1");
		Play.Tap(1000);
		Play.Do("wait 0.3");
		Assert.True(h2.isVisible && !h1.isVisible);
		// The switch hands the Player tag and the camera target to hero2, which rests at y -0.85.
		Assert.Equal("Player", Play.Score.hero2.tag);
		Assert.Same(Play.Score.hero2.transform, Camera.main.GetComponent<Camera2DFollow>().target);
		Assert.Equal(-0.85f, Play.Score.hero2.transform.position.y, 1);
		// hero2's jump goes downward, below -1.5 within 0.1 s, and a left-side tap then switches
		// back to hero1.
		Play.Tap(1000);
		Play.Do("wait 0.1");
		Assert.True(Play.Score.hero2.transform.position.y < -1.5f);
		Play.Do("wait 1");
		Play.Tap(300);
		Play.Do("wait 0.3");
		Assert.True(h1.isVisible && !h2.isVisible);
	}

	[Fact]
	public void Job10_PassingObstaclesScores()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		GameObject first = Program.All().First(g => g.name == "otc27(Clone)");
		float speed = Play.Score.hero1.GetComponent<HeroScript>().maxSpeed;
		Play.JumpOver(first.transform.position.x);
		Assert.Equal(1, Play.Score.score);
		Assert.Equal("1", Play.Text("ScoreText"));
		// Each point adds 2 to both heroes' maxSpeed: starting from s, one point gives s + 2.
		Assert.Equal(speed + 2, Play.Score.hero1.GetComponent<HeroScript>().maxSpeed);
		Assert.Equal(speed + 2, Play.Score.hero2.GetComponent<HeroScript>().maxSpeed);
		// One point leaves the field of view unchanged; four more, five in all, widen it within
		// 0.5 s.
		float fov = Camera.main.fieldOfView;
		Play.Do("wait 0.5");
		Assert.Equal(fov, Camera.main.fieldOfView);
		for (int i = 0; i < 4; i++) { Play.Score.IncreaseScore(); }
		Play.Do("wait 0.5");
		Assert.True(Camera.main.fieldOfView > fov);
	}

	/// <summary>
	/// Goes through ObjectPool.Spawn, which reuses an inactive recycled copy of the prefab before
	/// instantiating a new one.
	/// </summary>
	static GameObject Place(GameObject prefab, float x, float y)
	{
		return prefab.Spawn(new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>
	/// The SpawnScript on the spawnGround object, whose otc2 prefab and level start list the tests
	/// use.
	/// </summary>
	static SpawnScript Spawner { get { return Play.Score.spawnGround.GetComponent<SpawnScript>(); } }

	[Fact]
	public void Job12_EnergyBoostMakesBothHeroesImmortalForEightSeconds()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		HeroScript h1 = Play.Score.hero1.GetComponent<HeroScript>(), h2 = Play.Score.hero2.GetComponent<HeroScript>();
		float speed = h1.maxSpeed;
		GameObject first = Program.All().First(g => g.name == "otc27(Clone)");
		float firstX = first.transform.position.x;
		// One otc2 pattern stands 10 behind hero1 and one 3 ahead, both at height 5; hero1 runs
		// into the one ahead, which compares equal to null 0.1 s after immortality begins.
		GameObject missed = Place(Spawner.otc2, Play.Hero1.x - 10, 5);
		GameObject pickup = Place(Spawner.otc2, Play.Hero1.x + 3, 5);
		Assert.True(Play.Until(() => h1.isImmortal, 2));
		// Recycled, the pattern behind becomes the free copy that Spawn hands back further down.
		missed.Recycle();
		Play.Do("wait 0.1");
		Assert.True(pickup == null);
		Assert.True(h2.isImmortal);
		// Counted from the pickup: speed + 200 at once, speed + 50 after about 5 s, still immortal
		// at 7.9 s (0.1 + 4.95 + 2.85) and neither hero at 8.15 s, which brackets the eight
		// seconds.
		Assert.Equal(speed + 200, h1.maxSpeed);
		Assert.Equal(speed + 200, h2.maxSpeed);
		Play.Do("wait 4.95");
		Assert.Equal(speed + 50, h1.maxSpeed);
		Assert.True(Play.Score.score >= 2);
		Assert.False(Play.Score.isGameOver);
		Play.Do("wait 2.85");
		Assert.True(h1.isImmortal);
		Play.Do("wait 0.25");
		Assert.False(h1.isImmortal || h2.isImmortal);

		// The missed pattern, recycled behind, is spawned again ahead: it stands there and still boosts.
		Assert.Same(missed, Place(Spawner.otc2, Play.Hero1.x, 5));
		Assert.True(Play.Until(() => h1.isImmortal, 1));
		// The second boost adds 200 to the 50 left from the first: speed + 250.
		Assert.Equal(speed + 250, h1.maxSpeed);
		// Held, the hero jumps what it meets on; obstacles far behind go back to the pool (job 7).
		Play.Do("press 300 300");
		// Passes once the first obstacle has left the active set or, reused by the pool, stands
		// ahead of where it first stood.
		Assert.True(Play.Until(() => !first.activeSelf || first.transform.position.x > firstX, 5));
	}

	[Fact]
	public void Job13_ToiletRunsOffAndTheHeroesCheer()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		Animator toilet = Play.Score.toilet.GetComponent<Animator>();
		// Within 3 s the toilet starts walking up; by then hero1 is within 15.5 units of it and
		// both heroes cheer.
		Assert.True(Play.Until(() => toilet.GetBool("walkup"), 3));
		Assert.True(Play.Hero1.x > Play.Score.toilet.transform.position.x - 15.5f);
		Assert.True(Play.Score.hero1.GetComponent<Animator>().GetBool("isGlad"));
		Assert.True(Play.Score.hero2.GetComponent<Animator>().GetBool("isGlad"));
		Play.Do("wait 0.3");
		float x = Play.Score.toilet.transform.position.x;
		Play.Do("wait 1");
		// It runs 25 units per second (one decimal); the cheering has ended 1.6 s after the walk
		// began, and by 5.3 s the toilet has stopped and is idle.
		Assert.Equal(x + 25, Play.Score.toilet.transform.position.x, 1);
		Play.Do("wait 0.3");
		Assert.False(Play.Score.hero1.GetComponent<Animator>().GetBool("isGlad"));
		Play.Do("wait 3.7");
		x = Play.Score.toilet.transform.position.x;
		Play.Do("wait 0.2");
		Assert.Equal(x, Play.Score.toilet.transform.position.x);
		Assert.True(toilet.GetBool("idle"));
	}

	[Fact]
	public void Job14_HittingAnObstacleEndsTheRun()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		// Left without input, hero1 hits an obstacle within 10 s.
		Assert.True(Play.Until(() => Play.Score.isGameOver, 10));
		Assert.Equal("hit", Play.Get<AudioSource>("Hero1").lastPlayed.name);
		// The hit plays "hit", leaves a CameraFlash copy, stops the music and puts an iTween on
		// the camera; 0.1 s later hero1 is thrown backward.
		Assert.NotNull(Play.Find("CameraFlash(Clone)"));
		Assert.False(Play.Get<AudioSource>("Main Camera").isPlaying);
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Play.Do("wait 0.1");
		Assert.True(Play.Score.hero1.GetComponent<Rigidbody2D>().velocity.x < 0);
		Play.Do("wait 0.85");
		// The game-over canvas appears between 0.95 and 1.05 s after the hit, and in this run,
		// where nothing was jumped, no video popup is offered.
		Assert.Null(Play.Find("GameOverCanvas"));
		Play.Do("wait 0.1");
		Assert.NotNull(Play.Find("GameOverCanvas"));
		Assert.Null(Play.Find("videoPopup(Clone)"));
	}

	/// <summary>Jumps the first obstacle, then dies at the next one in hero1's world; returns where.</summary>
	static float ScoreThenDie()
	{
		Play.JumpFirstObstacle();
		Assert.True(Play.Until(() => Play.Score.isGameOver, 10));
		return Utils.getXHero();
	}

	[Fact]
	public void Job15_ReviveByVideo()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		// died is hero1's x at death, as ScoreThenDie returns it.
		float died = ScoreThenDie();
		int score = Play.Score.score;
		Assert.True(score >= 1);
		Play.Do("wait 1.1");
		Assert.NotNull(Play.Find("videoPopup(Clone)"));
		// Watch shows the rewarded video, and the completion callback's name is logged within 1.05
		// s.
		string log = Play.Do("click Watch", "wait 1.05");
		Assert.Contains("[chartboost] show rewarded video", log);
		Assert.Contains("didCompleteRewardedVideo", log);
		Play.Do("wait 1");
		Assert.Null(Play.Find("videoPopup(Clone)"));
		Play.Do("wait 1");
		// The camera pans back behind the death point before hero1 is set down 25 units behind it
		// (one decimal).
		Assert.True(Camera.main.transform.position.x < died);
		Play.Do("wait 1.1");
		Assert.Equal(died - 25, Play.Hero1.x, 1);
		Play.Do("wait 0.5");
		Assert.False(Play.Score.isGameOver);
		// No active obstacle is left at or before the death point and the score is kept; the run
		// then carries on past died + 2 to a second death, after which no video is offered again.
		Assert.DoesNotContain(Program.All(), g => g.name.StartsWith("otc") && g.activeInHierarchy && g.transform.position.x <= died);
		Assert.Equal(score, Play.Score.score);
		Assert.True(Play.Until(() => Play.Hero1.x > died + 2, 5));
		Assert.True(Play.Until(() => Play.Score.isGameOver, 20));
		Play.Do("wait 1.1");
		Assert.NotNull(Play.Find("GameOverCanvas"));
		Assert.Null(Play.Find("videoPopup(Clone)"));
	}

	[Fact]
	public void Job16_ReviveWithoutAVideoShowsTheInterstitial()
	{
		// Thirty rounds of wait and show sample Hero1 every 0.02 s around the death, so the log
		// catches the frame whose line carries sound=hit.
		string[] death = Enumerable.Repeat(new[] { "wait 0.02", "show Hero1" }, 30).SelectMany(c => c).ToArray();
		// With "video" as the third argument, the checks below expect the rewarded video to get no
		// fill while the AdMob interstitial still loads, as the AdMob stub does when ADS_NO_FILL
		// is "video".
		string log = Play.Process("MainScene", "", "video", new[] { "wait 0.5", "click Start", "wait 2.1", "press 300 300", "wait 0.02",
			"release", "wait 5.6", "press 300 300", "wait 0.02", "release", "wait 1.3" }.Concat(death)
			.Concat(new[] { "wait 1", "click Watch", "wait 4.4", "show Hero1", "wait 1", "show Hero1" }).ToArray());
		Assert.Contains("[chartboost] cache rewarded video at Game Screen: no fill", log);
		Assert.Contains("[admob] load YOUR_ADMOB_INTERSTITIAL_UNIT_ID: loaded", log);
		// watched[0] is everything before clicking Watch and watched[1] everything after; the
		// first line after the click is the watchVideo event.
		string[] watched = log.Split(new[] { "> click Watch\n" }, StringSplitOptions.None);
		Assert.StartsWith("[analytics] event game watchVideo", watched[1]);
		Assert.Contains("[admob] show", watched[1]);
		Assert.Contains("showAdmobWhenVideoFailedToLoad", watched[1]);
		Assert.Contains("[admob] closed", watched[1]);
		// died is hero1's x on the line with z -1.00 and sound=hit. After the interstitial, which
		// the stub closes after 1 s, hero1 shows at died - 25 and y 5.00, and a second later it is
		// more than 3 further on, standing at y 0.85.
		float died = float.Parse(Regex.Match(watched[0], @"Hero1 \(([\d.]+), [\d.]+, -1.00\)[^\n]* sound=hit").Groups[1].Value);
		MatchCollection back = Regex.Matches(watched[1], @"Hero1 \(([\d.]+), ([\d.]+),");
		Assert.Equal(died - 25, float.Parse(back[0].Groups[1].Value), 1);
		Assert.Equal("5.00", back[0].Groups[2].Value);
		Assert.True(float.Parse(back[1].Groups[1].Value) > died - 25 + 3);
		Assert.Equal("0.85", back[1].Groups[2].Value);
	}

	[Fact]
	public void Job17_GameOverScreenCountsUpAndKeepsTheBest()
	{
		// highscore=1 sets the saved best, so this run's score of at least 2 beats it.
		Play.Scene("MainScene", "highscore=1");
		Play.StartRun();
		ScoreThenDie();
		int score = Play.Score.score;
		Assert.True(score >= 2);
		string log = Play.Do("wait 1.1", "click No", "wait 0.25");
		// 0.25 s after No the game-over score is still counting up (0 to score - 1) while Best
		// still shows 1; 0.5 s later both show the score.
		Assert.InRange(int.Parse(Play.Text("GameOverScore")), 0, score - 1);
		Assert.Equal("1", Play.Text("BestScore"));
		log += Play.Do("wait 0.5");
		Assert.Equal(score.ToString(), Play.Text("GameOverScore"));
		Assert.Equal(score.ToString(), Play.Text("BestScore"));
		// A new best logs newhighscore, reports to Play Games, shows Light1 and Party1, starts the
		// party particles and saves both highscore and previousScore to the PLAYERPREFS file.
		Assert.Contains("[analytics] event game newhighscore newhighscore " + score, log);
		Assert.Contains("[playgames] report score " + score, log);
		Assert.NotNull(Play.Find("Light1"));
		Assert.NotNull(Play.Find("Party1"));
		Play.Do("wait 0.5");
		Assert.True(Play.Get<ParticleSystem>("PartyParticle").isPlaying);
		string prefs = File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS"));
		Assert.Contains("highscore=" + score, prefs);
		Assert.Contains("previousScore=" + score, prefs);

		// Seeded with that best, the same run reaches the same score: a tie is not a new best, so
		// there is no event and no Light1.
		Play.Scene("MainScene", "highscore=" + score);
		Play.StartRun();
		ScoreThenDie();
		Assert.Equal(score, Play.Score.score);
		log = Play.Do("wait 1.1", "click No", "wait 1");
		Assert.DoesNotContain("newhighscore", log);
		Assert.Null(Play.Find("Light1"));
	}

	[Fact]
	public void Job18_InterstitialShowsAtEveryThirdGameOver()
	{
		// One tap, then no input: each run dies within its 9 or 10 s wait, and TryAgain starts the
		// next.
		string log = Play.Process("MainScene", "", null, "wait 0.1", "click Start", "wait 2.2", "press 300 300", "wait 0.02", "release",
			"wait 9", "click TryAgain", "wait 10", "click TryAgain", "wait 10");
		// Splitting on the game-over screen line gives four pieces for three game overs; games[1],
		// games[2] and games[3] follow the first, second and third, and only the third shows the
		// interstitial.
		string[] games = log.Split(new[] { "[analytics] screen GameOver" }, StringSplitOptions.None);
		Assert.Equal(4, games.Length);
		Assert.DoesNotContain("[admob] show", games[1]);
		Assert.DoesNotContain("[admob] show", games[2]);
		Assert.Contains("[admob] show", games[3]);
		Assert.Contains("Monetise showAdmob showAdmob", games[3]);
	}

	[Fact]
	public void Job19_TryAgainStartsTheNextRunWithoutTheTutorial()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		string theme = new[] { "NightTheme", "SeaTheme", "SnowTheme" }.First(t => Play.Find(t) != null);
		ScoreThenDie();
		// 0.3 s after TryAgain the background fade is past 0.4 alpha; by 0.8 s the canvas is gone,
		// hero1, the toilet and the camera are back at fixed start positions and the old theme is
		// removed.
		Play.Do("wait 1.1", "click No", "wait 1", "click TryAgain", "wait 0.3");
		Assert.True(Play.Alpha("BackgroundFade") > 0.4f);
		Play.Do("wait 0.5");
		Assert.Null(Play.Find("GameOverCanvas"));
		Assert.Equal(new Vector3(30.93f, 9.06f, -1), Play.Hero1);
		Assert.Equal(new Vector3(57.09f, 0.16f, 0), Play.Score.toilet.transform.position);
		Assert.Equal(36.44f, Camera.main.transform.position.x, 2);
		Assert.Null(Play.Find(theme));
		// The run starts a second later, without the tutorial and with the score back at 0; dying
		// after scoring in this run offers the video again.
		Assert.False(Play.Score.isGameStarted);
		Play.Do("wait 1");
		Assert.True(Play.Score.isGameStarted);
		Assert.Null(Play.Find("TutorialText"));
		Assert.Equal("0", Play.Text("ScoreText"));
		Assert.True(Play.Until(() => Play.Find("otc27(Clone)") != null, 5));
		ScoreThenDie();
		Play.Do("wait 1.1");
		Assert.NotNull(Play.Find("videoPopup(Clone)"));
	}

	[Fact]
	public void Job20_VolumeButtonsSwap()
	{
		Play.Scene("MainScene");
		// VolumeOff mutes AudioListener and gives way to VolumeOn, which sets volume back to 1 and
		// brings VolumeOff back.
		Play.Do("wait 0.1", "click VolumeOff");
		Assert.Equal(0f, AudioListener.volume);
		Assert.Null(Play.Find("VolumeOff"));
		Assert.NotNull(Play.Find("VolumeOn"));
		Play.Do("click VolumeOn");
		Assert.Equal(1f, AudioListener.volume);
		Assert.NotNull(Play.Find("VolumeOff"));
		Assert.Null(Play.Find("VolumeOn"));
	}

	[Fact]
	public void Job21to23_ShareRateOurAppsAndLeaderboard()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		ScoreThenDie();
		int score = Play.Score.score;
		// Old PNGs are removed so the one file found afterward is what this share wrote; the Reign
		// stub names it fileName + ".png" in the working directory.
		foreach (string old in Directory.GetFiles(".", "*.png")) { File.Delete(old); }
		string log = Play.Do("wait 1.1", "click No", "wait 1", "click Share", "wait 0.1", "click Rate", "click OurApps", "click Leaderboard");
		Assert.Contains("[analytics] event social share share " + score, log);
		Assert.Contains("I got " + score + " score. Beat me now!", log);
		byte[] png = File.ReadAllBytes(Assert.Single(Directory.GetFiles(".", "*.png")));
		// The leading bytes show image data was written, not only a file name.
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Contains("[analytics] event Social RateApp RateApp 0", log);
		Assert.Contains("[url] market://details?id=", log);
		Assert.Contains("[analytics] event Social OurApps OurApps 0", log);
		Assert.Contains("[url] http://games.example/ourstores", log);
		// The Play Games stub lists every board it keeps, so the show call prints the score
		// reported to the submit board.
		Assert.Contains("[playgames] leaderboard YOUR_SHOW_LEADERBOARD_ID: YOUR_SUBMIT_LEADERBOARD_ID=" + score, log);
	}

	[Fact]
	public void Job24_BackgroundLife()
	{
		// The theme is chosen per scene load, so the scene is reloaded up to 20 times until
		// SnowTheme appears; the first pass always loads.
		for (int i = 0; i < 20 && (i == 0 || Play.Find("SnowTheme") == null); i++) { Play.Scene("MainScene"); Play.Do("wait 0.1"); }
		Assert.NotNull(Play.Find("SnowTheme"));
		Vector3 star = Play.Find("Star0").transform.localScale;
		Assert.InRange(Play.Find("BgObject0").transform.localScale.x, 1, 2);
		Assert.InRange(Play.Find("BgObject2").transform.localScale.x, 3, 4);
		float fish = Play.Find("Fish").transform.position.x;
		Play.Do("wait 0.2");
		Assert.NotEqual(star, Play.Find("Star0").transform.localScale);
		// In 0.2 s Star0 changes scale and the fish moves 0.5 to the left.
		Assert.Equal(fish - 0.5f, Play.Find("Fish").transform.position.x, 2);
		Play.StartRun();
		GameObject flake = Program.All().First(g => g.name == "Snow(Clone)" && g.activeInHierarchy);
		float y = flake.transform.position.y;
		Play.Do("wait 0.5");
		Assert.True(flake.transform.position.y < y);
		// Flakes fall, and within 10 s an active flake stands above y 13.9; after game over none
		// is left active and Light1 keeps turning.
		Assert.True(Play.Until(() => Program.All().Any(g => g.name == "Snow(Clone)" && g.activeInHierarchy && g.transform.position.y > 13.9f), 10));
		ScoreThenDie();
		Play.Do("wait 1.1", "click No", "wait 1");
		Assert.DoesNotContain(Program.All(), g => g.name == "Snow(Clone)" && g.activeInHierarchy);
		float z = Play.Find("Light1").transform.localRotation.eulerAngles.z;
		Play.Do("wait 0.2");
		Assert.NotEqual(z, Play.Find("Light1").transform.localRotation.eulerAngles.z);
	}

	[Fact]
	public void Job25_DrawALine()
	{
		Play.Scene("DrawScene");
		// Drawn from (640, 360) to (1000, 600): 360 and 240 pixels become 5 and 10/3 units, so 72
		// pixels make one unit and the first press maps to the origin.
		Play.Do("wait 0.1", "press 640 360", "wait 0.1", "press 1000 600", "wait 0.1", "release", "wait 0.1");
		LineRenderer line = Play.Get<LineRenderer>("Line");
		Assert.Equal(new Vector3(0, 0, 0), line.positions[0]);
		Assert.Equal(new Vector3(5, 10f / 3, 0), line.positions[1]);
		// The first child is the collider box: at the midpoint (2.5, 5/3), as long as the line
		// (about 6.01), 0.1 thick and turned by atan(2/3), about 33.69 degrees.
		GameObject box = line.transform.GetChild(0).gameObject;
		Assert.Equal(new Vector3(2.5f, 5f / 3, 0), box.transform.position);
		Assert.Equal(Vector3.Distance(line.positions[0], line.positions[1]), box.GetComponent<BoxCollider2D>().size.x, 3);
		Assert.Equal(0.1f, box.GetComponent<BoxCollider2D>().size.y);
		Assert.Equal(33.69f, box.transform.localRotation.eulerAngles.z, 2);
	}

	[Fact]
	public void Job26_PublicHelpers()
	{
		Assert.Equal(307, Utils.ParseFast("307"));
		Play.Scene("MainScene");
		Play.Do("wait 0.1");
		// With level starts 10, 40 and 70, dying at 50 gives 40, dying exactly at 40 gives 10, and
		// 80 gives 0.
		Spawner.firstPosXOfLatestLevel = new System.Collections.Generic.List<float> { 10, 40, 70 };
		Assert.Equal(40, Spawner.getLevelThatHeroDie(50));
		Assert.Equal(10, Spawner.getLevelThatHeroDie(40));
		Assert.Equal(0, Spawner.getLevelThatHeroDie(80));
		Play.StartRun();
		HeroScript hero = Play.Score.hero1.GetComponent<HeroScript>();
		// distanceToGround is 0.5 on the ground and 2.65 at both y 3 and y -3, the same above and
		// below.
		Assert.Equal(0.5f, hero.distanceToGround(), 2);
		Play.Score.hero1.transform.position = new Vector3(Play.Hero1.x, 3, -1);
		Assert.Equal(2.65f, hero.distanceToGround(), 2);
		Play.Score.hero1.transform.position = new Vector3(Play.Hero1.x, -3, -1);
		Assert.Equal(2.65f, hero.distanceToGround(), 2);
	}

	[Fact]
	public void Job27_FrameRateSettings()
	{
		Play.Scene("MainScene");
		Play.Do("wait 0.1");
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(60, Application.targetFrameRate);
		// A new targetFPS on the Settings object takes effect within 0.02 s.
		Play.Get<iosSettingsScript>("Settings").targetFPS = 30;
		Play.Do("wait 0.02");
		Assert.Equal(30, Application.targetFrameRate);
	}
}
