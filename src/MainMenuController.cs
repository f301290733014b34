/*
 * Loads the PreLoadLevel scene when the play button calls playButton.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public void playButton(){
		Application.LoadLevel ("PreLoadLevel");
	}
}
