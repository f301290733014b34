/*
 * Moves the player forward at speed and slows it to 5 whenever it is failing. A failure is its own
 * failable flag, or a RunFailable flag read each frame from CheckFail on the Yellow, green and
 * blue objects. Otherwise speed returns to defaltSpeed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Run : MonoBehaviour {
	public float speed;
	public float defaltSpeed = 10.0f;
	public bool failable = false;
	public bool RunFailable = false;
	public bool RunFailable2 = false;
	public bool RunFailable3 = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += new Vector3(0,0, speed * Time.deltaTime);

		//color rule
		RunFailable = GameObject.Find("Yellow").GetComponent<CheckFail>().RunFailable;
		RunFailable2 = GameObject.Find("green").GetComponent<CheckFail>().RunFailable;
		RunFailable3 = GameObject.Find("blue").GetComponent<CheckFail>().RunFailable;
		if (failable || RunFailable|| RunFailable2|| RunFailable3) {
			speed = 5.0f;
			// Starts again on each failing frame, so several failwait coroutines can overlap; each
			// clears failable 0.2 s later.
			StartCoroutine ("failwait");
		} else if(failable == false){
			speed = defaltSpeed;
		}
	}

	//default obstacle
	void OnCollisionEnter(Collision col){
		// The flag check lets only the first obstacle contact set failable.
		if (col.gameObject.tag == "Obstacle" && failable == false) {
			failable = true;
		} 
	}

	void OnCollisionExit (Collision col)
	{
		if (col.gameObject.tag == "Obstacle" && speed == 0.0f && failable == true) {
			failable = !failable;
		}
	}

	IEnumerator failwait () {
		yield return new WaitForSeconds (0.2f);
		failable = false;
	}
}
