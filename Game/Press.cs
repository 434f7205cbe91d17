/*
 * Ready button with a 30-second countdown: pressing it reports ready through mobilecomm, and if
 * the game has not started when time runs out, it forces game over.
 */
using UnityEngine;

public class Press : MonoBehaviour {
	
	public GameDataScript vez;
	public mobilecomm asuse;
	
	public GUIText counter;
	private float tempTime;
	private bool isStarted = false;
	public GUITexture gameOver;
	public Texture timeIsUp;
	
	// Use this for initialization
	void Start () {
		vez = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
		asuse = (mobilecomm)GameObject.Find("Take5").GetComponent("mobilecomm");
	}
	
	public void StartTimer() {
		if(!isStarted) {
			isStarted = true;
			tempTime = Time.realtimeSinceStartup;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!vez.running && isStarted) {
			// Truncation keeps 0 on screen until 31 seconds have passed; e.g. 30.5 s gives 0,
			// while 31 s gives -1 and ends the game.
			int tempC = ((int)(30 - (Time.realtimeSinceStartup - tempTime)));
			if(tempC > -1){
				counter.text = tempC + " sec";
			} else {
				gameOver.texture = timeIsUp;
				active = false;
				counter.enabled = false;
				asuse.gui_handle.showGameOver();
				vez.GameOver();
			}
			
		}
	}
	
	void OnMouseDown() {
		active = false;
		counter.enabled = false;
		asuse.ReadyPress();
	}
}
