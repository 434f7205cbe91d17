using UnityEngine;

public class Leaveit : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Keeps this object alive across Application.LoadLevel.
		DontDestroyOnLoad(transform.gameObject);
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
