using UnityEngine;

/// <summary>
/// Survives scene loads to remember demo mode (tempMessage 1) across the pm1 reload.
/// </summary>
public class temper : MonoBehaviour {
	public int tempMessage;
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
