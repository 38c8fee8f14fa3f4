/*
 * Reacts to collisions by the other object's name. Hitting "Cube" destroys this object. Hitting
 * "Platform" reloads scene 0, logs the stored score values and freezes time by setting the time
 * scale to zero.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CollisionDetection : MonoBehaviour
{
	public int score;
	
	void Start()
	{
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("Collision! collision.gameObject.name = "+collision.gameObject.name);
		if(collision.gameObject.name=="Cube")
		{
			Destroy(gameObject);
		}
		
		if(collision.gameObject.name=="Platform")
		{
			Application.LoadLevel(0);
			Debug.Log("Score: " + PlayerPrefs.GetInt("Score"));
			Debug.Log("Highscore: " + PlayerPrefs.GetInt("Highscore"));
			Time.timeScale = 0;
		}
		
	}
	
	void Update()
	{
		
	}
}
