/*
 * Keeps an intro camera aimed at focusPoint. changeToMainCam switches to mainCam and disables this
 * Camera, then shows the RUN prompt. It fires the out and run triggers on the Animators found on
 * Ready and Run. The prompt text is hidden 1.5 s later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class autoFocusCam : MonoBehaviour {
	[SerializeField] private Transform focusPoint;
	[SerializeField] private Camera mainCam;
	[SerializeField] private Text prePlayText;
	public Animator readyText;
	public Animator runText;

	// Use this for initialization
	void Start () {
		readyText = GameObject.Find ("Ready").GetComponent<Animator> ();
		runText  = GameObject.Find ("Run").GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (focusPoint);
	}

	public void changeToMainCam(){
		mainCam.GetComponent<Camera> ().enabled = true;
		GetComponent<Camera> ().enabled = false;
		//text changed
		prePlayText.text = "RUN!!!!!!!!!!";
		readyText.SetTrigger ("out");
		runText.SetTrigger ("run");
		StartCoroutine ("countDownText");

	}

	IEnumerator countDownText () {
		yield return new WaitForSeconds (1.5f);
		prePlayText.enabled = false;
	}
}
