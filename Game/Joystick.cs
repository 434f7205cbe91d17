/*
 * Turns the drag of the first touch into a virtual stick: drag deltas accumulate into move, are
 * clamped per axis and reset when the touch ends, and are exposed as xaxis and yaxis.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

	public Texture inner;
	public Texture outer;
	
	public float xaxis;
	public float yaxis;
	
	private Vector2 move;
	private float egyseg;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The unit is the height divided by 15 in whole pixels; at 1080 it is 72, so each axis
		// stays within ±144.
		egyseg = Screen.height/15;
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				move = move + Input.GetTouch(0).deltaPosition;
			}
		}
		
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				move = new Vector2(0, 0);
			}
		}
		
		if(move.x>0) {
			if(move.x>egyseg*2) {
				move.x=egyseg*2;
			}
		}
		
		if(move.x<0) {
			if(move.x<egyseg*-2) {
				move.x=egyseg*-2;
			}
		}
		
		if(move.y>0) {
			if(move.y>egyseg*2) {
				move.y=egyseg*2;
			}
		}
		
		if(move.y<0) {
			if(move.y<egyseg*-2) {
				move.y=egyseg*-2;
			}
		}
		
		xaxis = move.x;
		yaxis = move.y;
	}
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(Screen.width-egyseg*5, Screen.height-egyseg*5, egyseg*4, egyseg*4), outer);
		GUI.depth = 0;
		// The knob is offset by move, with y subtracted because GUI coordinates grow downward.
		GUI.DrawTexture(new Rect(Screen.width-egyseg*5+move.x, Screen.height-egyseg*5-move.y, egyseg*4, egyseg*4), inner);
	}
}
