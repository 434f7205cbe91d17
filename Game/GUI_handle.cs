/*
 * Switches the waiting, ready, counter, game-over, won and lost overlays; each show method turns
 * on its own overlay and hides the others. It survives scene loads and starts on the waiting
 * screen. ASuse calls these methods when host status polls arrive.
 */
using UnityEngine;

public class GUI_handle : MonoBehaviour {
	public GUITexture waiting;
	public GUITexture ready;
	public GUIText counter;
	public GUITexture gameover;
	public GUITexture won;
	public GUITexture lost;
	
	public Press press;
	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		hideAll();
		showWaiting();
	}
	
	void Start () {
	
	}

	public void showReady(){
		ready.active = true;
		gameover.active = false;
		counter.active = true;
		waiting.active = false;
		ready.enabled = true;
		counter.enabled = true;

		// ASuse calls this on each poll during the ready status, so StartTimer on the ready button
		// runs again every 26 frames.
		press = (Press) GameObject.Find("readyButton").GetComponent(typeof(Press));
		press.StartTimer();
		won.active = false;
		lost.active = false;
	}
	public void showWaiting(){
		waiting.enabled = true;
		waiting.active = true;
		ready.active = false;
		counter.active = false;
		ready.enabled = false;
		counter.enabled = false;
		gameover.active = false;
		won.active = false;
		lost.active = false;
	}
	public void hideAll(){
		waiting.active = false;
		ready.enabled = false;
		counter.enabled = false;
		gameover.active = false;
		won.active = false;
		lost.active = false;
	}
	public void showGameOver(){
		waiting.active = false;
		ready.enabled = false;
		counter.enabled = false;
		gameover.enabled = true;
		gameover.active = true;
	}
	public void showWon(){
		// The guard makes the win sound play once, even though ASuse calls this on every poll
		// while the status is won.
		if(!won.active){
		waiting.active = false;
		ready.enabled = false;
		counter.enabled = false;
		gameover.active = false;
		won.active = true;
		won.audio.Play();
		}
	}
	public void showLost(){
		waiting.active = false;
		ready.enabled = false;
		counter.enabled = false;
		gameover.active = false;
		lost.active = true;
	}
	
}
