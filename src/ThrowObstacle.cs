using UnityEngine;

public class ThrowObstacle : MonoBehaviour {
	public float moveSpeed = 30.0f; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Flies along +Z, the monster's running direction, at 30 units per second by default.
		transform.position += new Vector3(0,0, moveSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Only a hit on the player plays the punch sound and removes the throw.
	/// </summary>
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag =="Player") {
			AudioPlay.sfx = AudioPlay.Audio ("Punch Sound Effect", 0);
			AudioPlay.sfx.Play ();
			Destroy (gameObject);
		}
	}
}
