using UnityEngine;

/// <summary>
/// Has no behaviour of its own.
/// </summary>
public class fix : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
