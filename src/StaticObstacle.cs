using UnityEngine;

public class StaticObstacle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Breaks on contact with the monster or the player.
	/// </summary>
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Monster" || col.gameObject.tag == "Player") {
			Destroy (gameObject);
		}
	}
}
