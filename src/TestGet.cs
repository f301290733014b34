using UnityEngine;

public class TestGet : MonoBehaviour {
	public Monster MonsterObject; 
	public float speed;
	// Use this for initialization
	void Start () {
		MonsterObject = GameObject.FindGameObjectWithTag ("Monster").GetComponent<Monster>();
		// Read once at start, so later monster speed changes are never printed.
		speed = MonsterObject.moveSpeed;


	}
	
	// Update is called once per frame
	void Update () {
	
		print (speed);
	}
}
