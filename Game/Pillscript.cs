/*
 * A pill that, once the player touches it, plays SFX1, puts the monsters to flight, scores 50 and
 * removes itself.
 */
using UnityEngine;

public class Pillscript : MonoBehaviour {
	private float deg;
	public GameDataScript controll;
	private RaycastHit hitInfo;
	private GameObject player;
	// Use this for initialization
	void Start () {
		controll = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
		player = GameObject.Find("player");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void FixedUpdate()
	{
		// The distance check gates the linecast, which runs one unit straight up and must hit an
		// object named player.
		if(Vector3.Distance(transform.position, player.transform.position) < 3) {
		if (Physics.Linecast (transform.position, new Vector3(transform.position.x,transform.position.y+1,transform.position.z), out hitInfo)){
			if (hitInfo.collider.name.Equals("player")){
				GameObject.Find("SFX1").audio.Play();
				controll.changeToRunning();
				controll.addPoint(50);
				Destroy (gameObject);
			}
		}
		}
	}
}
