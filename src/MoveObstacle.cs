/*
 * Moves an obstacle toward negative z only while its Rigidbody is non-kinematic. The Player
 * entering its trigger releases it and shows the caution image. Hitting a Monster or Player
 * destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveObstacle : MonoBehaviour {
	public float moveSpeed; 
	float ZeromoveSpeed;
	public float CurrentmoveSpeed;
	public Rigidbody rb; 
	//caution sit
	[SerializeField] private Image cautionImage;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (rb.isKinematic == false) {
			// CurrentmoveSpeed is only reported, as 20 or the never-assigned zero; movement uses
			// moveSpeed.
			CurrentmoveSpeed = 20f;
			transform.position += new Vector3(0,0, -moveSpeed * Time.deltaTime);
		} else if (rb.isKinematic == true){
			CurrentmoveSpeed = ZeromoveSpeed;
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Monster" || col.gameObject.tag == "Player") {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter(Collider col){
		//caution on
		if (col.gameObject.tag == "Player") {
			rb.isKinematic = false;
			cautionImage.GetComponent<Image>().enabled = true;
		} 
	
	}
}
