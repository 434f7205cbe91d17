/*
 * Drives a NavMesh enemy. Each physics step MyUpdate checks contacts with short linecasts, picks a
 * destination, and then FixedUpdate advances a 12-frame texture animation. A brave enemy chases
 * the player. One touching a player while GameDataScript.attack is false is bitten and flees home
 * at high speed, and touching while attack is true calls dead() on the game data. Reaching the
 * collider named mumushome restores the brave state.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public NavMeshAgent agent;
	Vector3 initPos;
	public GameObject target;
	public GameDataScript controll;
	public bool bitten;
	public bool brave = true;
	public Texture t1;
	public Texture t2;
	public Texture t3;
	public Texture t4;
	public Texture t5;
	public Texture t6;
	public Texture t7;
	public Texture t8;
	public Texture t9;
	public Texture t10;
	public Texture t11;
	public Texture t12;
	public Texture r1;
	public Texture r2;
	public Texture r3;
	public Texture r4;
	public Texture r5;
	public Texture r6;
	public Texture r7;
	public Texture r8;
	public Texture r9;
	public Texture r10;
	public Texture r11;
	public Texture r12;
	RaycastHit hitInfo;
	public int actText=0;
	// Use this for initialization
	void Start () {
		initPos = transform.position;
		controll = (GameDataScript) GameObject.Find("!GameData").GetComponent(typeof(GameDataScript));
		target = GameObject.Find("player");
	}
	void MyUpdate () {
		// A 2-unit cast down detects standing on the home object, which ends fleeing.
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y-2f,transform.position.z), out hitInfo)){
			if(hitInfo.collider.name.Equals("mumushome")){
				brave = true;
				agent.speed = 4.5f;
				bitten = false;
			}
		}
		// A 2-unit cast up detects the player above the enemy.
		if(Physics.Linecast(transform.position, new Vector3(transform.position.x,transform.position.y+2,transform.position.z), out hitInfo)){
			if(hitInfo.collider.name.Equals("player")){
				if(!controll.attack){
					bitMe();
				}
				else{
					controll.dead();
				}
			}
		}
		if(agent.enabled){
			if(!brave){
				// The home object is looked up by name on every physics step while fleeing.
				agent.SetDestination(GameObject.Find("mumushome").transform.position);
			}
			else{
				if(!bitten)
					agent.SetDestination(target.transform.position);
				agent.speed = 4.5f;
			}
		}
	}
	public void runAway () {
		agent.speed = 4.5f;
		brave = false;
	}
	public void bitMe () {
		// The speed of 24 against the usual 4.5 makes a bitten enemy flee much faster than it
		// chases.
		agent.speed = 24f;
		brave = false;
		bitten = true;
		audio.Play();
	}
	//Reset Enemy
	public void reset () {
		// The agent is switched off while the transform is placed back at initPos, then re-enabled
		// there.
		agent.enabled = false;
		brave = true;
		agent.speed = 4.5f;
		bitten = false;
		transform.position = initPos;
		agent.enabled = true;
	}
	void FixedUpdate () {
		MyUpdate();
		// Incrementing before the wrap means the frames run 1 to 12 and then start again at 1;
		// zero is only the value before the first step.
		actText++;
		if(actText>12){
			actText = 1;
		}
		// Texture set t is used only while chasing; any fleeing or bitten state uses set r at the
		// same frame index.
		if(brave&&!bitten){
			switch(actText){
				case 1:
					renderer.material.mainTexture = t1;
				break;
				case 2:
					renderer.material.mainTexture = t2;
				break;
				case 3:
					renderer.material.mainTexture = t3;
				break;
				case 4:
					renderer.material.mainTexture = t4;
				break;
				case 5:
					renderer.material.mainTexture = t5;
				break;
				case 6:
					renderer.material.mainTexture = t6;
				break;
				case 7:
					renderer.material.mainTexture = t7;
				break;
				case 8:
					renderer.material.mainTexture = t8;
				break;
				case 9:
					renderer.material.mainTexture = t9;
				break;
				case 10:
					renderer.material.mainTexture = t10;
				break;
				case 11:
					renderer.material.mainTexture = t11;
				break;
				case 12:
					renderer.material.mainTexture = t12;
				break;


			}
		}else{
			switch(actText){
				case 1:
					renderer.material.mainTexture = r1;
				break;
				case 2:
					renderer.material.mainTexture = r2;
				break;
				case 3:
					renderer.material.mainTexture = r3;
				break;
				case 4:
					renderer.material.mainTexture = r4;
				break;
				case 5:
					renderer.material.mainTexture = r5;
				break;
				case 6:
					renderer.material.mainTexture = r6;
				break;
				case 7:
					renderer.material.mainTexture = r7;
				break;
				case 8:
					renderer.material.mainTexture = r8;
				break;
				case 9:
					renderer.material.mainTexture = r9;
				break;
				case 10:
					renderer.material.mainTexture = r10;
				break;
				case 11:
					renderer.material.mainTexture = r11;
				break;
				case 12:
					renderer.material.mainTexture = r12;
				break;
				

			}
		}

	}
}
