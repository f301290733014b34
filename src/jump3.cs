/*
 * Makes the player jump with the G key while grounded and reacts when it hits an obstacle.
 */
using UnityEngine;

public class jump3: MonoBehaviour {
	public float jumpForce = 0.01f;
	public LayerMask groundedMask;
	public bool isGround;
	public Animator anim;
	//Obstacle
	public Run MainRun;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// isGround follows contacts with objects tagged ground. A jump plays the Jump animation
		// and sound and pushes up by jumpForce.
		if (Input.GetKeyDown (KeyCode.G)&& isGround) {
			anim.SetTrigger ("Jump");
			AudioPlay.sfx = AudioPlay.Audio ("Boing-sound", 0);
			AudioPlay.sfx.Play ();
			GetComponent<Rigidbody> ().AddForce (transform.up * jumpForce);
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "ground") {
			isGround = true;
		} else if (col.gameObject.tag == "Obstacle") {
				anim.SetTrigger ("Hurt");
				MainRun.speed = 5.0f;
				MainRun.StartCoroutine ("failwait");
			}

	}

	void OnCollisionExit(Collision col){
		if (col.gameObject.tag == "ground") {
			isGround = false;
		}
	}
	}
