/*
 * A pulsing pickup that grants a life when an upward linecast of two units finds the player.
 */
using UnityEngine;

public class heart : MonoBehaviour {
	public GameDataScript controll;
	private RaycastHit hitInfo;
	private float deg = 1;
	private float mainScale = 0.2f;
	// Use this for initialization
	void Start () {
		controll = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
	}
	
	// Update is called once per frame
	void Update () {
		deg += 0.1f;
		if (deg>360) deg = 1;
		// Mathf.Sin takes radians, so x and z swing between about 0.183 and 0.217 (0.2 ± 1/60),
		// one cycle roughly every 63 frames.
		gameObject.transform.localScale = new Vector3(mainScale+Mathf.Sin(deg)/60, 1, mainScale+Mathf.Sin(deg)/60);
		
		if (Physics.Linecast (transform.position, new Vector3(transform.position.x,transform.position.y+2,transform.position.z), out hitInfo)){
			if (hitInfo.collider.name.Equals("player")){
				controll.addLife();
				Destroy (gameObject);
			}
		}
	}
}
