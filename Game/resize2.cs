/*
 * Sizes two screen-width-relative rects at start, then each frame hit-tests the first touch
 * against them, either calling openURL once or setting ispff and loading level "0".
 */
using UnityEngine;

public partial class resize2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// On a 1000 px wide screen this gives x -300, width 600, height 150; the second rect sits
		// 150 px lower.
		gc.pixelInset = new Rect(-Screen.width * 0.3f,0,Screen.width  * 0.6f, Screen.width  * 0.15f);
		demo.pixelInset = new Rect(-Screen.width * 0.3f,-Screen.width * 0.15f,Screen.width  * 0.6f, Screen.width  * 0.15f);
		asuse = (mobilecomm)GameObject.Find ("Take5").GetComponent ("mobilecomm");
		gameData =  (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.touches.Length > 0) {
						// Clearing active stops later touches from calling openURL again.
						if (gc.HitTest (Input.touches [0].position) && gc.active) {  		
								asuse.openURL ();
								gc.active = false;
						}
						if (demo.HitTest (Input.touches [0].position) && demo.active) {  		
						 
								gameData.ispff=true;
							 
							gameData.loadLevel("0");
						gc.active = false;
						demo.active = false;
						
						}
				}
		    
	
	}
}
