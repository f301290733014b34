/*
 * Moves this object along z at the speed of the Run on the object named Red.
 */
using UnityEngine;

public class followCamera : MonoBehaviour {

	public float getspeed;
	public Run run;
	void Start () {
		GameObject playerObject = GameObject.Find ("Red");
		run = playerObject.GetComponent<Run>();
		
	}
	
	// Update is called once per frame
	void Update () {
		// Move runs before GetSpeed, so each frame uses the speed read on the previous frame.
		Move ();
		GetSpeed ();
	}
	void Move(){
		transform.position += new Vector3(0,0, getspeed * Time.deltaTime);
	}
	void GetSpeed(){
		getspeed = run.GetComponent<Run>().speed;
	}
}
