/*
 * Hides the serialized caution image when the scene starts and again whenever autoDisappear is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class autoShow : MonoBehaviour {
	[SerializeField] private Image cautionImage;
	// Use this for initialization
	void Start () {
		cautionImage.GetComponent<Image>().enabled = false;
	}

	public void autoDisappear() {
		cautionImage.GetComponent<Image>().enabled = false;
	}

}
