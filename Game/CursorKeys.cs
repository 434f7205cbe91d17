using UnityEngine;

public class CursorKeys : MonoBehaviour {
	public Texture up;
	public Texture right;
	public Texture left;
	public Texture down;
	public float xaxis;
	public float yaxis;
	/// <summary>
	/// Layout unit is one fifteenth of screen height, using integer division.
	/// </summary>
	float egyseg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		egyseg = Screen.height / 15;
		if(Input.touchCount > 0){
			// The drawn up arrow's rect: touch y is measured from the bottom, GUI rects from the top.
			if(Input.GetTouch(0).position.x > Screen.width-egyseg*4.5f){
				if(Input.GetTouch(0).position.x < Screen.width-egyseg*2.5f){
					if(Input.GetTouch(0).position.y > egyseg*3){
						if(Input.GetTouch(0).position.y < egyseg*5){
							Debug.Log("UP");
						}
					}
				}
			}
		}
	}
	void OnGUI(){
		GUI.DrawTexture (new Rect(Screen.width-egyseg*4.5f, Screen.height-egyseg*5, egyseg*2, egyseg*2), up);
		GUI.DrawTexture (new Rect(Screen.width-egyseg*6, Screen.height-egyseg*3.5f, egyseg*2, egyseg*2), left);
		GUI.DrawTexture (new Rect(Screen.width-egyseg*3, Screen.height-egyseg*3.5f, egyseg*2, egyseg*2), right);
		GUI.DrawTexture (new Rect(Screen.width-egyseg*4.5f, Screen.height-egyseg*2, egyseg*2, egyseg*2), down);
	
	}
}
