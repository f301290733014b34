using UnityEngine;

public class MusicMenu : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		// Starts the stage3 music when this menu object starts.
		AudioPlay.sfx = AudioPlay.Audio ("stage3", 1);
			AudioPlay.sfx.Play ();
		}
	
		// Update is called once per frame
	void Update ()
	{
	}
}
