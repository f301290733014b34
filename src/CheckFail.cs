using UnityEngine;
using System.Collections;

public class CheckFail : MonoBehaviour {
	// Read by Run's colour rule: this runner is held up by its own obstacle.
	public bool RunFailable = false;

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "Obstacle") {
			RunFailable = true;
			StartCoroutine ("failwait");
		}
	}

	IEnumerator failwait () {
		yield return new WaitForSeconds (0.2f);
		RunFailable = false;
	}
}
