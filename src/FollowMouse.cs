/*
 * Keeps a mouse-driven object on a horizontal line and counts hits from spawned balls. Every frame
 * it mirrors the score and highscore into PlayerPrefs and UI text.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FollowMouse : MonoBehaviour
{
	public int score;
	public Camera myCamera;
	public Text currentScore;
	public Text highscoreText;
	public int highscore;
	
	void Start()
	{
		Time.timeScale = 1;
	}
	
	void Update()
	{
		PlayerPrefs.SetInt("Score", score);
		currentScore.text = "" + score;
		highscoreText.text = "" + highscore;
		// This is read after the text is set, so the label shows the previous frame's highscore.
		highscore = PlayerPrefs.GetInt("Highscore");
		
		var mousePos = myCamera.ScreenToWorldPoint(Input.mousePosition);
		mousePos.z=0;
		mousePos.y=-2;
		transform.position = mousePos;
		
		if(score >= highscore){
			PlayerPrefs.SetInt("Highscore", score);
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("Collision! collision.gameObject.name = "+collision.gameObject.name);
		if(collision.gameObject.name=="Ball(Clone)")
		{
			score++;
			audio.Play();
		}
		
	}
}
