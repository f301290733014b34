/*
 * Drives a chaser that moves forward along z every frame and ends the run on contact. Touching the
 * Player or entering a DeathBox trigger shows the lose panel and pauses, through both
 * Time.timeScale and the shared static Timer.gamestate. The Player case also loads levelName. A
 * MonsterWeapon trigger fires Throwobject from the ShootPoint, and two named triggers switch speed
 * between 13.0 and 12.8.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Monster : MonoBehaviour {
	public Animator anim;

	public float moveSpeed = 12.8f;
	public GameObject Throwobject;
	public Transform Shootpoint;

	//lose UI
	[SerializeField] private GameObject losePanel;

	//scene
	public string levelName;
	// Use this for initialization
	void Start () {
		// Replaces any inspector value, so an object named ShootPoint must exist at start.
		Shootpoint = GameObject.Find("ShootPoint").transform;
		anim = GetComponentInChildren<Animator>();
		losePanel.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position += new Vector3(0,0, moveSpeed * Time.deltaTime);
	}

	//catching you!
	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Player") {
			losePanel.SetActive (true);
			Time.timeScale = 0.0f;
			Timer.gamestate = Timer.GameStates.OnPause;
			SceneManager.LoadScene(levelName);
		}
	}

	void OnTriggerEnter(Collider Other){
		if (Other.gameObject.tag == "MonsterWeapon") {
			AudioPlay.sfx = AudioPlay.Audio ("throwing", 0);
			AudioPlay.sfx.Play ();
			Instantiate (Throwobject, Shootpoint.position, Shootpoint.rotation);
			anim.SetTrigger ("Attack");
			Destroy (Other.gameObject);

		} 
		else if(Other.gameObject.tag == "DeathBox"){
			losePanel.SetActive (true);
			Time.timeScale = 0.0f;
			Timer.gamestate = Timer.GameStates.OnPause;
		}
		else if (Other.gameObject.name == "SpeedController") {
			moveSpeed = 13.0f;
		}else if(Other.gameObject.name == "SpeedDecrese"){
			moveSpeed = 12.8f;
		}
	}
	
}
