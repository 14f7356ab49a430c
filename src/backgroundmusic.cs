/*
 * Unity component whose public method plays the audio source attached to its GameObject.
 */
using UnityEngine;

public class backgroundmusic : MonoBehaviour 
{
	void Start () 
	{ 
	}
	
	void Update () 
	{
	}
	public void playstop()
	{
		audio.Play();
	}
}
