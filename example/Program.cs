// The host's part: builds level 0 in code, runs the frames, delivers the mouse and collisions.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Level()
	{
		var paddle = new GameObject("Cube").AddComponent<FollowMouse>();
		paddle.gameObject.AddComponent<AudioSource>();
		paddle.myCamera = new GameObject("Main Camera").AddComponent<Camera>();
		paddle.currentScore = new GameObject("Score").AddComponent<Text>();
		paddle.highscoreText = new GameObject("Highscore").AddComponent<Text>();
		var platform = new GameObject("Platform");
		platform.AddComponent<PlaySound>();
		platform.AddComponent<AudioSource>();
		var spawner = new GameObject("Spawner").AddComponent<SpawnController>();
		var ball = new GameObject("Ball");
		// Only clones of this prefab carry the name Ball(Clone), since destroying the original
		// removes it from the scene.
		spawner.prefab = ball.AddComponent<Rigidbody>();
		ball.AddComponent<CollisionDetection>();
		Object.Destroy(ball);
		for (int i = 1; i <= 7; i++)
		{
			var point = new GameObject("Spawn" + i).transform;
			point.position = new Vector3(i - 4, 5, 0);
			// Sets the fields spawn1 to spawn7 by name; point i sits at x = i - 4, so -3 to 3, at
			// y 5.
			typeof(SpawnController).GetField("spawn" + i).SetValue(spawner, point);
		}
	}

	public static void Main(string[] args)
	{
		int target = args.Length > 0 ? int.Parse(args[0]) : 5;
		Application.levels.Add(Level);
		Application.LoadLevel(0);
		// Runs until timeScale leaves 1, which the tests show a platform hit causes.
		while (Time.timeScale == 1)
		{
			Engine.Frame(1 / 60f);
			var paddle = GameObject.Find("Cube");
			var balls = Engine.scene.Where(o => o.name == "Ball(Clone)").OrderBy(o => o.transform.position.y).ToList();
			if (balls.Count > 0 && paddle.GetComponent<FollowMouse>().score < target)
				Input.mousePosition = new Vector3(balls[0].transform.position.x * 60 + 400, 0, 0);
			foreach (var ball in balls)
			{
				// From y 5 a ball reaches -2 after about 70 frames, then hits the paddle if within
				// 1 in x, else the platform.
				ball.transform.position.y -= 0.1f;
				if (ball.transform.position.y > -2)
					continue;
				var hit = System.Math.Abs(ball.transform.position.x - paddle.transform.position.x) <= 1 ? paddle : GameObject.Find("Platform");
				hit.SendMessage("OnCollisionEnter", new Collision { gameObject = ball });
				ball.SendMessage("OnCollisionEnter", new Collision { gameObject = hit });
			}
		}
	}
}
