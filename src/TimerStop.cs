using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TimerStop : MonoBehaviour {

	[SerializeField] private Text timeText;
	public GameObject[] scorePanel = new GameObject[3];

	float startTime; 
	int totalTime;

	//next scene
	public string Level;

	// Use this for initialization
	void Start () {
		// Hides every panel, so all three slots must be assigned.
		foreach (GameObject go in scorePanel) {
			go.SetActive (false);
		}
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float time = Time.time - startTime;
		// For 75.4 s, seconds shows 15 and totalTime keeps 75.
		int seconds = (int)time % 60;
		totalTime = (int)time;
		timeText.text = seconds.ToString();
	}

	//load the success panel
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag == "Player") {
			Timer.finisshed = true;
			// Under 50 s uses panel 0, 50 to 54 uses panel 1, and 55 or more uses panel 2.
			if (totalTime < 50) {
				scorePanel[0].SetActive(true);
				StartCoroutine("countDownScore");

			}
			else if (totalTime >= 50 && totalTime < 55) {
				scorePanel[1].SetActive(true);
				StartCoroutine("countDownScore");
			} 
			else if(totalTime > 54)
			{
				scorePanel[2].SetActive(true);
				StartCoroutine("countDownScore");
			}

		}
	}

	//next level
	IEnumerator countDownScore(){
		// The chosen panel stays visible for one second before Level loads.
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene(Level);
	}


}
