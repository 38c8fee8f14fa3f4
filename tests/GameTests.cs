/*
 * Xunit tests that build level 0 through the engine before each test, then drive it by setting
 * fields, sending collision messages and stepping frames of 1/60 s, and check the paddle, score
 * texts, sounds, ball spawning and game over. Load queues level 0 and runs one frame, which
 * rebuilds the scene, clears pending timers and calls Start, so a test can Find objects right
 * away. The engine, time and prefs are static and outlive each test, so the constructor resets the
 * level list and time scale first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		Application.levels.Clear();
		Application.levels.Add(Program.Level);
		// The game-over tests leave timeScale at 0; without this reset frames would not advance
		// time.
		Time.timeScale = 1;
		Load();
	}

	static void Load()
	{
		Application.LoadLevel(0);
		Engine.Frame(1 / 60f);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame(1 / 60f);
	}

	static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static void Hit(string name, string by)
	{
		// Creates the other object by name, so it also enters the scene.
		GameObject.Find(name).SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject(by) });
	}

	static GameObject[] Balls()
	{
		return Engine.scene.Where(o => o.name == "Ball(Clone)").ToArray();
	}

	[Fact]
	public void PaddleFollowsMouse()
	{
		Input.mousePosition = new Vector3(520, 100, 5);
		Frames(1);
		var position = GameObject.Find("Cube").transform.position;
		// The stub camera sits at the origin, so x 520 maps to (520 - 400) / 60 = 2; the expected
		// y and z differ from the -3.33 and 5 it would give for mouse y 100 and z 5.
		Assert.Equal((2f, -2f, 0f), (position.x, position.y, position.z));
	}

	[Fact]
	public void PaddleScoresOnlyBalls()
	{
		Hit("Cube", "Ball(Clone)");
		Hit("Cube", "Ball");
		Frames(1);
		Assert.Equal(1, Find<FollowMouse>("Cube").score);
		Assert.Equal(1, Find<AudioSource>("Cube").plays);
		Assert.Equal(1, PlayerPrefs.GetInt("Score"));
		Assert.Equal("1", Find<Text>("Score").text);
	}

	[Fact]
	public void HighscoreKeepsTheBest()
	{
		PlayerPrefs.SetInt("Highscore", 2);
		Find<FollowMouse>("Cube").score = 1;
		Frames(2);
		Assert.Equal("2", Find<Text>("Highscore").text);
		Find<FollowMouse>("Cube").score = 3;
		Frames(3);
		Assert.Equal(3, PlayerPrefs.GetInt("Highscore"));
		Assert.Equal("3", Find<Text>("Highscore").text);
	}

	[Fact]
	public void SpawnsAfterDelayFasterWithScoreAndAgainAfterGameOver()
	{
		Frames(60);
		Assert.Empty(Balls());
		Frames(60);
		int atZero = Balls().Length;
		Assert.NotEqual(0, atZero);
		Assert.All(Balls(), b => Assert.Equal(5f, b.transform.position.y));
		Assert.All(Balls(), b => Assert.InRange(b.transform.position.x, -3f, 3f));
		Load();
		Find<FollowMouse>("Cube").score = 300;
		Frames(120);
		Assert.True(Balls().Length > atZero);
		Time.timeScale = 0;
		Load();
		Frames(600);
		Assert.NotEmpty(Balls());
		Assert.True(Engine.pending.Count < 100);
	}

	[Fact]
	public void BallIsCaughtOnPaddleAndEndsGameOnPlatform()
	{
		var spawner = Find<SpawnController>("Spawner");
		spawner.StartCoroutine(spawner.Spawn());
		spawner.StartCoroutine(spawner.Spawn());
		var balls = Balls();
		balls[0].SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Cube") });
		Assert.DoesNotContain(balls[0], Engine.scene);
		var platform = GameObject.Find("Platform");
		balls[1].SendMessage("OnCollisionEnter", new Collision { gameObject = platform });
		Assert.Equal(0, Time.timeScale);
		Frames(1);
		Assert.NotSame(platform, GameObject.Find("Platform"));
	}

	[Fact]
	public void PlatformSoundsOnlyForBalls()
	{
		Hit("Platform", "Ball(Clone)");
		Hit("Platform", "Ball");
		Assert.Equal(1, Find<AudioSource>("Platform").plays);
	}
}
