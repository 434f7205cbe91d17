/*
 * A point pellet: in FixedUpdate, when the player is within three units and the upward linecast of
 * two units hits it, one point is added and the pellet is destroyed.
 */
using UnityEngine;

public class pont : MonoBehaviour {
	public GameDataScript controll;
	private RaycastHit hitInfo;
	private GameObject player;
	// Use this for initialization
	void Start () {
		controll = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
		player = GameObject.Find("player");
	}
	
	void FixedUpdate()
	{
		if(Vector3.Distance(transform.position, player.transform.position) < 3) {
		if (Physics.Linecast (transform.position, new Vector3(transform.position.x,transform.position.y+2,transform.position.z), out hitInfo)){
			if (hitInfo.collider.name.Equals("player")){
				controll.addPoint(1);
				Destroy (gameObject);
			}
		}
		}
	}
}
