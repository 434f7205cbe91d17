using UnityEngine;

public class Teleport : MonoBehaviour {
	public float targetX;
	public float targetZ;
	private RaycastHit hitInfo;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves whatever collider the linecast hits within 2 units above, not only the player, to
		// height 1 at the target.
		if (Physics.Linecast (transform.position, new Vector3(transform.position.x,transform.position.y+2,transform.position.z), out hitInfo)){
			hitInfo.collider.gameObject.transform.position = new Vector3(targetX,1,targetZ);
			audio.Play ();
		}
	}
}
