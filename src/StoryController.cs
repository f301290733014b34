/*
 * Steps through story images on key presses, then starts the first level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryController : MonoBehaviour {
	[SerializeField] private Image storyImage;
	int totalImage = 4;
	int curImage = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// curImage starts at 1. The first three presses load sprites 0_1 to 0_3 from Resources and
		// advance the counter. The fourth loads Prototype Scene and does not advance it.
		if (Input.anyKeyDown && curImage <= totalImage) {
			switch (curImage) {
			case 1:
				storyImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Story/0_1");
				curImage++;
				break;
			case 2:
				storyImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Story/0_2");
				curImage++;
				break;
			case 3:
				storyImage.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Story/0_3");
				curImage++;
				break;
			case 4:
				SceneManager.LoadScene ("Prototype Scene");
				break;
			}


		}
	}
}
