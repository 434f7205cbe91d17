/*
 * Follows the player from above and behind on the z axis, choosing zoomed-in or zoomed-out
 * distance and height each frame from gameData.camZoomed.
 */
using UnityEngine;

public class CamHandler : MonoBehaviour {

	public Transform player;
	public float distance = 5.0f;
	public float height = 10.0f;
	public GameDataScript gameData;
	public float zoomInDistance;
	public float zoomInHeight;
	public float zoomOutDistance;
	public float zoomOutHeight;
	Vector3 camPos;

	void Start () {
		gameData = (GameDataScript) GameObject.Find("!GameData").GetComponent(typeof(GameDataScript));
	}
	
	// Update is called once per frame
	void Update () {
	
		if (gameData.camZoomed){
			distance = zoomInDistance;
			height = zoomInHeight;
		}else{
			distance = zoomOutDistance;
			height = zoomOutHeight;
		}
		camPos.x = player.position.x;
		camPos.y = height;
		camPos.z = player.position.z-distance;
		// Moves a tenth of the remaining gap each frame, e.g. a 10-unit gap becomes 9, then 8.1.
		transform.position = Vector3.Lerp(transform.position, camPos, .1f);
	}
}
