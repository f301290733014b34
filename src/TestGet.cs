using UnityEngine;

public class TestGet : MonoBehaviour {
	public Monster MonsterObject; 
	public float speed;
	// Use this for initialization
	void Start () {
		MonsterObject = GameObject.FindGameObjectWithTag ("Monster").GetComponent<Monster>();


	}
	
	// Update is called once per frame
	void Update () {
		speed = MonsterObject.moveSpeed;
		print (speed);
	}
}
