/*
 * Plays the BGM and SFX clips through AudioPlay when the scene starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : MonoBehaviour {
	
	public string BGM;
	public string SFX;
	// Use this for initialization
	void Start () {
		AudioPlay.sfx = AudioPlay.Audio (BGM, 1);
		AudioPlay.sfx.Play ();
		AudioPlay.sfx = AudioPlay.Audio (SFX, 2);
		AudioPlay.sfx.Play ();

	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ResetLevel(int level){
		// Only 1, 2 and 3 map to scenes; any other value loads nothing. timeScale goes back to 1
		// because the pause and lose paths leave it at 0.
		switch (level){
		case 1:
			SceneManager.LoadScene ("Prototype Scene");
			Time.timeScale = 1.0f;
			break;
		case 2:
			SceneManager.LoadScene ("Level2");
			Time.timeScale = 1.0f;
			break;
		case 3:
			SceneManager.LoadScene ("Level3");
			Time.timeScale = 1.0f;
			break;
		}
	}
	
}
