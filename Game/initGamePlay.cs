using UnityEngine;

public class initGamePlay : MonoBehaviour {
	public Texture splash;
	
	// Use this for initialization
	void Start () {
		// Loads pm1 straight away. The splash covers the screen until the load completes.
		Application.LoadLevel("pm1");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash);
	}
}
