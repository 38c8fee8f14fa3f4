/*
 * Spawns prefab rigidbodies at one of seven random spawn points, with the interval shrinking as
 * the stored score rises. Spawning waits until a delay counter, lowered by repeated calls to
 * Start, reaches zero. A zero time scale sets the delay again. The score is read from PlayerPrefs,
 * where the mouse-following object writes it each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SpawnController : MonoBehaviour
{
	public float timer;
	public float spawntime = 0.3f;
	public int delaytime = 10;
	public bool spawning;
	public bool delay = true;
	public Rigidbody prefab;
	public Transform spawn1;
	public Transform spawn2;
	public Transform spawn3;
	public Transform spawn4;
	public Transform spawn5;
	public Transform spawn6;
	public Transform spawn7;

	// Use this for initialization
	void Start ()
	{
		if (Time.timeScale == 1) {
			// The cast truncates, so with delaytime 10 and a deltaTime of 0.02 the result is 9.
			// Each call lowers it by one while deltaTime is under a second.
			delaytime = (int)(delaytime - Time.deltaTime);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Time.timeScale == 0) {
			delay = true;
		}
		if (Time.timeScale == 1 && delay) {
			// This runs every frame while the delay holds at normal speed, scheduling further
			// repeated calls to Start.
			InvokeRepeating ("Start", 1f, 10f);
		}
		if(delaytime <= 0) {
			delay = false;
		}
		if (delay == false) {
			if (spawning == false) {
				// The timer stays frozen while a spawn coroutine is between its start and its
				// resumption.
				timer += Time.deltaTime;
			} 
			// Spawn resets the timer before it yields, so at most one of these checks passes in a
			// frame.
			if (PlayerPrefs.GetInt("Score") >= 300f && timer >= 0.10f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 270f && timer >= 0.13f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 240f && timer >= 0.16f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 210f && timer >= 0.19f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 180f && timer >= 0.22f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 150f && timer >= 0.25f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 120f && timer >= 0.28f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 90f  && timer >= 0.31f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 60f  && timer >= 0.34f) { StartCoroutine (Spawn ());}
			if (PlayerPrefs.GetInt("Score") >= 30f  && timer >= 0.37f) { StartCoroutine (Spawn ());}
			// At score 100, for example, the first check that can pass is the 90 tier, so a ball
			// appears about every 0.31 seconds.
			if (PlayerPrefs.GetInt("Score") >= 0f   && timer >= 0.40f) { StartCoroutine (Spawn ());}
		}
		
	}
	
	public IEnumerator Spawn ()
	{
		spawning = true;
		timer = 0;
		
		// Random.Range with ints excludes the upper bound, giving 1 to 7.
		int randomPick = Mathf.Abs (Random.Range (1, 7 + 1)); //amount of items +1
		Transform location = null;
		
		if (randomPick == 1) {
			location = spawn1;
			Debug.Log ("Chose pos 1");
		} else if (randomPick == 2) {
			location = spawn2;
			Debug.Log ("Chose pos 2");
		} else if (randomPick == 3) {
			location = spawn3;
			Debug.Log ("Chose pos 3");
		} else if (randomPick == 4) {
			location = spawn4;
			Debug.Log ("Chose pos 4");
		} else if (randomPick == 5) {
			location = spawn5;
			Debug.Log ("Chose pos 5");
		} else if (randomPick == 6) {
			location = spawn6;
			Debug.Log ("Chose pos 6");
		} else if (randomPick == 7) {
			location = spawn7;
			Debug.Log ("Chose pos 7");
		}
		
		//instantiate the thing we want to make
		Rigidbody thingToMake = Instantiate (prefab, location.position, location.rotation) as Rigidbody;
		
		//add force to it
		thingToMake.AddForce (new Vector3 (0, 0, 0));
		
		yield return new WaitForSeconds (0);
		
		spawning = false;
	}
}
