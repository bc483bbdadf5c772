using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class ObstacleTests
{
	ITestOutputHelper o;
	public ObstacleTests(ITestOutputHelper o) { this.o = o; }
	static SpawnScript Sp { get { return Play.Score.spawnGround.GetComponent<SpawnScript>(); } }
	static GameObject Put(GameObject prefab, float ahead) { return prefab.Spawn(new Vector3(Play.Hero1.x + ahead, 0, 0), Quaternion.identity); }
	void Trace(string tag, GameObject g, int n) {
		for (int i = 0; i < n && !Play.Score.isGameOver; i++) {
			Play.Do("wait 0.02");
			Transform b = g.transform.GetChild(0);
			Animator a = g.GetComponent<Animator>();
			o.WriteLine(string.Format("{0} h {1} b {2} sc {3} kiss {4} touched {5} grow {6} bf {7} idle {8} src {9}", tag, Play.Hero1, b.position, b.localScale, a.GetBool("kiss"), a.GetBool("touched"), a.GetBool("grow"), a.GetBool("beginFalse"), a.GetBool("idle"), b.GetComponent<AudioSource>() == null ? null : b.GetComponent<AudioSource>().lastPlayed));
		}
		o.WriteLine("over " + Play.Score.isGameOver + " " + Play.Hero1 + " " + Time.time);
	}
	[Fact]
	public void Explore()
	{
		Play.Scene("MainScene");
		Play.StartRun();
		GameObject c1 = Put(Sp.otc7, 12);
		GameObject c2 = Put(Sp.otc7, 30);
		float x = c1.transform.position.x;
		Assert.True(Play.Until(() => Play.Hero1.x >= x - 3.2f));
		Play.Tap(300);
		Trace("c1", c1, 40);
		Trace("c2", c2, 150);
		Play.Do("wait 0.1");
		Trace("c2", c2, 1);
		Play.Do("wait 0.2");
		Trace("c2", c2, 1);
		Play.Scene("MainScene");
		Play.StartRun();
		GameObject s = Put(Sp.otc12, 10);
		Trace("sh", s, 100);
		Play.Do("wait 0.1");
		Trace("sh", s, 1);
		Play.Do("wait 0.5");
		Trace("sh", s, 1);
		Play.Scene("MainScene");
		Play.StartRun();
		GameObject m = Put(Sp.otc8, 25);
		Trace("mu", m, 300);
	}
}
