using UnityEngine;

public class bulletSound : MonoBehaviour 
{

	void Awake()
	{
		// A missing key reads as 0, so sound stays off unless saved as 1.
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			gameObject.audio.enabled = true;
		}
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
