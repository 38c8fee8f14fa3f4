/*
 * Plays this object's audio source whenever something named "Ball(Clone)" collides with it,
 * logging every collision.
 */
using UnityEngine;

[System.Serializable]
public class PlaySound : MonoBehaviour
{
	void Start()
	{}
	
	void OnCollisionEnter(Collision collision)
	{
		Debug.Log ("Collision! collision.gameObject.name = "+collision.gameObject.name);
		if(collision.gameObject.name=="Ball(Clone)")
		{
			audio.Play();
			
		}
		
	}
	
	void Update()
	{
		
	}
}
