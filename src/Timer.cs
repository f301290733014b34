/*
 * Shows elapsed play time as minutes:seconds and runs a three-state flow through the static
 * gamestate, which other scripts also set. Each frame the state decides Time.timeScale: OnPlay
 * sets 1 and refreshes the text, OnPause sets 0, and OnFinish leaves it alone. Setting the static
 * finisshed flag moves to OnFinish and turns the text cyan.
 */
using UnityEngine;
using UnityEngine.UI;


public class Timer : MonoBehaviour {

	public Text TimerText;
	float startTime; 
	int score =0;
	/// <summary>
	/// Static fields outlive scene loads, so Start resets gamestate and finisshed.
	/// </summary>
	public static bool finisshed = false;
	public static GameStates gamestate;
	float curTime;

	public enum GameStates{
		OnPlay,
		OnPause,
		OnFinish
	}

	// Use this for initialization
	void Start () {
		startTime = Time.time;
		score = 0;
		finisshed = false;
		gamestate = GameStates.OnPlay;
	}
	
	// Update is called once per frame
	void Update () {
		switch(gamestate){
		case GameStates.OnPlay:
			Time.timeScale = 1.0f;
			curTime = Time.time - startTime;
			string minutes = ((int)curTime / 60).ToString();
			// At 75.5 s, minutes is 1 and seconds is 15.50, shown as 1:15.50.
			string seconds = (curTime % 60).ToString ("f2");
			TimerText.text = minutes + ":" + seconds;
			score = (int)curTime;
			break;
		case GameStates.OnPause:
			Time.timeScale = 0.0f;
			break;
		case GameStates.OnFinish:
			break;
		}
		if(finisshed)
		{
			gamestate = GameStates.OnFinish;
			Finish ();
		}

		// The else-if keeps one Escape press from pausing and resuming in the same frame. Escape
		// is ignored in OnFinish.
		if(Input.GetKeyDown(KeyCode.Escape) && gamestate == GameStates.OnPlay)
		{
			print ("pause");
			gamestate = GameStates.OnPause;
		}else if(Input.GetKeyDown(KeyCode.Escape) && gamestate == GameStates.OnPause){
			print ("resume");
			gamestate = GameStates.OnPlay;
		}
	}

	public void Finish()
	{
		TimerText.color = Color.cyan;
	}
}
