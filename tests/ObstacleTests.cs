/*
 * Drives a live run, places single obstacles from the spawner's prefabs at chosen distances ahead
 * of hero1, then steps the game and checks each obstacle's position, colliders, animator flags,
 * sounds, score and game-over state as the hero comes near. Each test begins with Run, which loads
 * the scene and starts a run, so Put can read a grounded hero's position. The helpers fetch the
 * spawner, the first child that carries an obstacle's moving part, and the root's animator. Some
 * tests recycle an obstacle and place it again to check that a pooled instance behaves as it did
 * on first use.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 11: obstacles met in a run. Each is placed ahead of the running hero with the pool,
/// as SpawnScript places them; the game's own first obstacle stands near x 90.</summary>
public class ObstacleTests
{
	/// <summary>
	/// Looked up on every access through the current ScoreScript instance, so it follows the scene
	/// that Run has just reloaded.
	/// </summary>
	static SpawnScript Spawner { get { return Play.Score.spawnGround.GetComponent<SpawnScript>(); } }
	/// <summary>
	/// Spawns through the pool at y 0 with no rotation; ahead is measured from hero1's x at the
	/// moment of the call.
	/// </summary>
	static GameObject Put(GameObject prefab, float ahead) { return prefab.Spawn(new Vector3(Play.Hero1.x + ahead, 0, 0), Quaternion.identity); }
	/// <summary>
	/// Most checks read this first child rather than the root, because the child is the part that
	/// drops, slides, turns or flips.
	/// </summary>
	static Transform Part(GameObject root) { return root.transform.GetChild(0); }
	static Animator Anim(GameObject root) { return root.GetComponent<Animator>(); }
	static void Run() { Play.Scene("MainScene"); Play.StartRun(); }

	[Fact]
	public void DropBlockWarnsFallsAndLands()
	{
		Run();
		GameObject root = Put(Spawner.otc3, 40);
		Transform b = Part(root);
		Play.Do("wait 0.1");
		// Read 0.1 s after placing, before the hero is close enough to trigger anything; later
		// steps compare against this hanging height.
		float high = b.position.y;
		// 15 above where its pattern puts it (0.85).
		Assert.Equal(15.85f, high, 0.01f);
		Assert.Null(Play.Find("Warning"));

		Assert.True(Play.Until(() => Play.Find("Warning") != null, 2));
		// The warning shows once the block is 29 to 30 units ahead of the hero.
		Assert.InRange(b.position.x - Play.Hero1.x, 29f, 30f);
		Assert.Equal("warning", Play.Score.GetComponent<AudioSource>().lastPlayed.name);
		// No Rigidbody2D means it still hangs; one is added only when the drop starts.
		Assert.Null(b.GetComponent<Rigidbody2D>());

		Assert.True(Play.Until(() => b.GetComponent<Rigidbody2D>() != null, 2));
		// The drop starts when the block is 15 to 16 units ahead, about 14 units after the
		// warning.
		Assert.InRange(b.position.x - Play.Hero1.x, 15f, 16f);
		Assert.Equal("drop", b.GetComponent<AudioSource>().lastPlayed.name);
		Play.Do("wait 0.3");
		Assert.True(b.position.y < high - 0.5f);
		// The fall flag is still off while the block is in the air; it turns on only once it
		// lands.
		Assert.False(b.GetComponent<Animator>().GetBool("fall"));

		Assert.True(Play.Until(() => b.GetComponent<Animator>().GetBool("fall"), 2));
		Assert.InRange(b.position.y, 0.6f, 1.1f);
		// Once landed, the collider is a trigger and the run goes on, so the landed block does not
		// end the game here.
		Assert.True(b.GetComponent<BoxCollider2D>().isTrigger);
		Assert.Null(Play.Find("Warning"));
		Assert.False(Play.Score.isGameOver);

		// Reused from the pool: it hangs solid at the same height and lands again.
		root.Recycle();
		// Assert.Same checks that the pool hands back the very instance just recycled, so the next
		// lines test the reset state.
		Assert.Same(root, Put(Spawner.otc3, 17));
		Assert.Equal(high, b.position.y, 0.01f);
		// The solid collider from the first use comes back, so recycling undid the landed trigger
		// state.
		Assert.False(b.GetComponent<BoxCollider2D>().isTrigger);
		Play.Do("wait 0.02");
		// Placed only 17 ahead, already past the warning point, so the test waits for the drop and
		// for the warning to clear together.
		Assert.True(Play.Until(() => b.GetComponent<Rigidbody2D>() != null && Play.Find("Warning") == null, 2));
		Assert.InRange(b.position.y, 0.6f, 1.1f);
	}

	[Fact]
	public void MovingObstaclesStartWhenTheHeroComesNear()
	{
		Run();
		Transform slide = Part(Put(Spawner.otc11, 30)), spin = Part(Put(Spawner.otc5, 32));
		// The middle block is spawned at y 1 directly, not through Put, since its expected rise (1
		// to 3.5) starts from that height.
		Transform middle = Part(Spawner.otc6.Spawn(new Vector3(Play.Hero1.x + 40, 1, 0), Quaternion.identity)), patrol = Part(Put(Spawner.otc4, 45));
		// Taken before any stepping, so it is the patrol's resting x.
		float home = patrol.position.x;
		List<float> patrolXs = new List<float>(), spins = new List<float>();
		// 3.5 s: the hero comes to 5 units short of the middle block.
		for (int i = 0; i < 175; i++) {
			Play.Do("wait 0.02");
			float h = Play.Hero1.x;
			// While the hero is more than 25.3 units short of an obstacle, that obstacle must not
			// have moved yet.
			if (h < slide.position.x - 25.3f) { Assert.Equal(-0.85f, slide.position.y, 0.01f); }
			// Angles are recorded only once the hero is within range, so spins holds only frames
			// where turning should happen.
			if (h < spin.position.x - 25.3f) { Assert.Equal(0f, spin.localRotation.eulerAngles.z); } else { spins.Add(spin.localRotation.eulerAngles.z); }
			if (h < middle.position.x - 25.3f) { Assert.Equal(1f, middle.position.y, 0.01f); }
			if (h < home - 25.3f) { Assert.Equal(home, patrol.position.x, 0.01f); } else { patrolXs.Add(patrol.position.x); }
		}
		Assert.False(Play.Score.isGameOver);
		// Moving block: down by its height (1) in hero2's world; middle block: up 2.5 with hero1 visible.
		Assert.Equal(-1.85f, slide.position.y, 0.05f);
		Assert.Equal(3.5f, middle.position.y, 0.05f);
		// Rotating block keeps turning, 150 degrees a second.
		Assert.True(spins.Count > 100 && spins.Zip(spins.Skip(1), (p, q) => p != q).All(turned => turned));
		// Adding 360 before the modulo handles wraparound: a step from 358 to 1 gives (1 - 358 +
		// 360) % 360 = 3, that is 150 degrees a second times 0.02 s.
		Assert.Equal(3f, (spins[spins.Count - 1] - spins[spins.Count - 2] + 360) % 360, 0.05f);
		// Patrol goes out 3 along x and comes back.
		int peak = patrolXs.IndexOf(patrolXs.Max());
		// The farthest x seen must be 3 past home.
		Assert.Equal(home + 3, patrolXs[peak], 0.05f);
		// Only samples after the peak count, so this proves the patrol turned back and did not
		// just stop at its far point.
		Assert.True(patrolXs.Skip(peak).Min() < home + 0.3f);
	}

	[Fact]
	public void RotatingObstacleScoresAgainWhenReused()
	{
		Run();
		int score = Play.Score.score;
		GameObject spin = Put(Spawner.otc5, 8);
		// Passing the rotating block adds exactly one point.
		Assert.True(Play.Until(() => Play.Score.score == score + 1, 2));
		spin.Recycle();
		Assert.Same(spin, Put(Spawner.otc5, 8));
		// A second point after reuse shows that the pooled instance scores again rather than
		// staying marked as passed.
		Assert.True(Play.Until(() => Play.Score.score == score + 2, 2));
		Assert.False(Play.Score.isGameOver);
	}

	[Fact]
	public void SoundCarrotAndOneWayPlatformReactToTheHero()
	{
		Run();
		// Cleared first so that a sound played while the run started cannot satisfy the wait
		// below.
		AudioSource.lastAtPoint = null;
		Transform sound = Part(Put(Spawner.otc15, 55));
		GameObject carrot = Put(Spawner.otc16, 10);
		Transform platform = Part(Put(Spawner.otc13, 20));
		BoxCollider2D solid = platform.GetComponent<BoxCollider2D>();
		Transform zone = platform.GetChild(0);

		Assert.True(Play.Until(() => AudioSource.lastAtPoint != null, 1));
		Assert.Equal("obstacleSound", AudioSource.lastAtPoint.name);
		// The obstacle sound plays when the obstacle is 49 to 50 units ahead.
		Assert.InRange(sound.position.x - Play.Hero1.x, 49f, 50f);

		float cx = carrot.transform.position.x;
		Assert.True(Play.Until(() => Play.Hero1.x > cx - 1.2f, 1));
		Assert.False(Anim(carrot).GetBool("pass"));
		// The pass flag is off just before the hero reaches the carrot and on once the hero is a
		// unit past it.
		Assert.True(Play.Until(() => Play.Hero1.x > cx + 1, 1));
		Assert.True(Anim(carrot).GetBool("pass"));
		Assert.False(Anim(carrot).GetBool("idle"));

		// Nothing inside: a pass-through trigger off the Ground layer. The hero jumps into the zone.
		Assert.True(Play.Until(() => Play.Hero1.x > platform.position.x - 3.2f, 2));
		Assert.True(solid.isTrigger);
		Assert.Equal(0, platform.gameObject.layer);
		// A tap at screen x 300 makes hero1 jump into the platform's zone.
		Play.Tap(300);
		Assert.True(Play.Until(() => !solid.isTrigger, 1));
		// While the hero is inside the zone, the platform is solid and on layer 8; it returns to a
		// trigger on layer 0 once the hero leaves.
		Assert.Equal(8, platform.gameObject.layer);
		Assert.True(HeroIn(zone));
		Assert.True(Play.Until(() => solid.isTrigger, 2));
		Assert.Equal(0, platform.gameObject.layer);
		Assert.False(HeroIn(zone));
		Assert.False(Play.Score.isGameOver);
	}

	/// <summary>
	/// Overlap test with a 0.55 margin on each side: for a 2 by 1 zone, the hero counts as inside
	/// when |dx| &lt; 1.55 and |dy| &lt; 1.05; the z part of the difference is dropped.
	/// </summary>
	static bool HeroIn(Transform zone)
	{
		Vector2 size = zone.GetComponent<BoxCollider2D>().size, d = Play.Hero1 - zone.position;
		return Mathf.Abs(d.x) < size.x / 2 + 0.55f && Mathf.Abs(d.y) < size.y / 2 + 0.55f;
	}

	[Fact]
	public void CactusTurnsAndKissesAndShitIsTouched()
	{
		Run();
		// The first cactus at 12 is jumped; the second at 30 is run into.
		GameObject passed = Put(Spawner.otc7, 12), kissing = Put(Spawner.otc7, 30);
		Transform c = Part(passed);
		float x = passed.transform.position.x;
		Assert.True(Play.Until(() => Play.Hero1.x >= x - 3.2f, 2));
		Assert.Equal(1.1f, c.localScale.x, 0.01f);
		Play.Tap(300);
		Assert.True(Play.Until(() => Play.Hero1.x > x + 1.5f, 2));
		// After the jump, the cactus's x scale goes from 1.1 to -1.1, so it has turned to face the
		// hero.
		Assert.Equal(-1.1f, c.localScale.x, 0.01f);
		Assert.Equal("cactus", c.GetComponent<AudioSource>().lastPlayed.name);
		Assert.False(Anim(passed).GetBool("kiss"));
		Assert.False(Play.Score.isGameOver);

		// Runs into the second one: the kiss comes a quarter second later.
		Assert.True(Play.Until(() => Play.Score.isGameOver, 3));
		Assert.InRange(kissing.transform.position.x - Play.Hero1.x, 0.9f, 1.3f);
		Assert.False(Anim(kissing).GetBool("kiss"));
		// The kiss flag is still off 0.2 s after the game ends and on by 0.3 s.
		Play.Do("wait 0.2");
		Assert.False(Anim(kissing).GetBool("kiss"));
		Play.Do("wait 0.1");
		Assert.True(Anim(kissing).GetBool("kiss"));
		Assert.Equal("kiss", Part(kissing).GetComponent<AudioSource>().lastPlayed.name);

		// A fresh scene and run, so the second check does not depend on the ended run.
		Run();
		GameObject shit = Put(Spawner.otc12, 10);
		Play.Do("wait 0.1");
		Assert.False(Anim(shit).GetBool("touched"));
		Assert.True(Play.Until(() => Play.Score.isGameOver, 2));
		Assert.InRange(shit.transform.position.x - Play.Hero1.x, 0.9f, 1.3f);
		Assert.True(Anim(shit).GetBool("touched"));
	}

	[Fact]
	public void MushroomStandsGrowsLandsOnTheGroundAndEndsTheRunOnTouch()
	{
		Run();
		// Patterns put it on the ground (y 0), where it lands, or higher, where it stands.
		GameObject root = Spawner.otc8.Spawn(new Vector3(Play.Hero1.x + 25, 0.35f, 0), Quaternion.identity);
		GameObject grounded = Put(Spawner.otc8, 40);
		Transform m = Part(root);
		Play.Do("wait 0.1");
		Assert.True(Anim(grounded).GetBool("beginFalse") && Anim(grounded).GetBool("idle"));
		Assert.Equal(0.85f, Part(grounded).position.y, 0.01f);
		Assert.Equal(1.2f, m.position.y, 0.01f);
		Assert.False(Anim(root).GetBool("beginFalse"));

		Assert.False(Anim(root).GetBool("grow"));
		Assert.True(Play.Until(() => Anim(root).GetBool("grow"), 2));
		// It grows when the hero is 13.5 to 14 units away and keeps its height while growing.
		Assert.InRange(root.transform.position.x - Play.Hero1.x, 13.5f, 14f);
		Assert.Equal("grow", m.GetComponent<AudioSource>().lastPlayed.name);
		Assert.Equal(1.2f, m.position.y, 0.01f);

		// ObtacleSimpleScript, the only run-ending script on it, ends the run when hero1 runs in.
		Assert.True(Play.Until(() => Play.Score.isGameOver, 2));
		Assert.InRange(m.position.x - Play.Hero1.x, 0.9f, 1.3f);
		Assert.False(Anim(root).GetBool("beginFalse"));
	}
}
