using UnityEngine;

public class IntroMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object and its audio alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}

}
