/*
 * Keeps one game's state alive across scene loads: score, lives, elapsed time and whether the
 * monsters chase or flee. Start freezes the player and every tagged monster. StartGame frees them
 * and starts the clock, and it runs once the scene chosen by loadLevel has loaded. A pill calls
 * changeToRunning, after which Update warns at five seconds and switches back to attack at seven.
 * Scores go out through mobilecomm, and dead either respawns the player or ends the game through
 * GameOver.
 */
using UnityEngine;
using Comm;

public class GameDataScript : MonoBehaviour {

	public int point = 0;
	public int lives;
	
	private GameObject sfx2;
	private GameObject sfx3;
	private GameObject sfx4;
	private GameObject sfx5;
	private GameObject sfx6;
	
	public bool running = false;
	public string oppPoint = "0";
	
	public bool attack = true;
	
	public bool camZoomed = false;

	public int gametime = 0;
	public float started = 0;
	public mobilecomm asuse;
	public bool ispff = false;
	
	public Vector3 playerInit = new Vector3(-26f, 1.2f, -9f);
	
	//for notify user
	public theGui GUIS;
	
	//at the beginning the monster stand 5 sec the it runs at you
	public float since = 0;
	public bool finished = false;
	private bool startOnLoad = false;

	void  Awake () {
		DontDestroyOnLoad(transform.gameObject);
	}

	// Use this for initialization
	void Start () {
		sfx2 = GameObject.Find("SFX2");
		sfx3 = GameObject.Find("SFX3");
		sfx4 = GameObject.Find("SFX4");
		sfx5 = GameObject.Find("SFX5");
		sfx6 = GameObject.Find("SFX6");
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		asuse = (mobilecomm)GameObject.Find("Take5").GetComponent("mobilecomm");
		((Controller)GameObject.Find("player").GetComponent("Controller")).isControllable = false;
		
		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).agent.enabled = false;
		}
	}
	
	private void startTimer() {
		started = Time.realtimeSinceStartup;
	}
	// Update is called once per frame
	void Update () {
		
		if(running) {
			gametime = (int)(Time.realtimeSinceStartup-started);
		}
		
		// While the monsters flee, since holds the moment the pill was taken; seven real seconds
		// later they turn brave again, and changeToAttack zeroes since, which also hides theGui's
		// countdown line.
		if((Time.realtimeSinceStartup-since)>7 && !attack) {
			changeToAttack();
		}
		
		// Between five and seven seconds the warning is shown and SFX2 is restarted whenever it
		// has stopped.
		if((Time.realtimeSinceStartup-since)>5 && !attack && !sfx2.audio.isPlaying) {
			GUIS.coming();
			sfx2.audio.Play();
		}
	}
	
	public void loadLevel(string level) {
		// The seed is read as a number and divided by 64, so 130 gives 2.03, rounded to 2, which
		// loads Scene2; values below 32 give 0, index 3 reuses Scene1 and anything else falls back
		// to Scene0.
		int levelIndex = (int)Mathf.Round(float.Parse(level)/64);
		string level_to_load;
		switch(levelIndex) {
			case 0:
				 level_to_load = "Scene0";
				 break;
			case 1:
				 level_to_load = "Scene1";
				 break;
			case 2:
				 level_to_load = "Scene2";
				 break;
			case 3:
				 level_to_load = "Scene1";
				 break;
			default: //other
				 level_to_load = "Scene0";
				 break;
		}
		Application.LoadLevel(level_to_load);
		// The load completes at the end of the frame, so the new scene's player and monsters are
		// started once it is done.
		startOnLoad = true;
	}
	
	void OnLevelWasLoaded(int level) {
		if(startOnLoad) {
			startOnLoad = false;
			StartGame();
		}
	}
	
	public void StartGame() {
		Debug.Log("PRESSED!");
		startTimer();
		running = true;
		// Time scale may have been left at zero by GameOver or by theGui's overlays.
		Time.timeScale = 1;
		((Controller)GameObject.Find("player").GetComponent("Controller")).isControllable = true;
		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).agent.enabled = true;
		}
		sfx6.audio.Stop();
		GameObject.Find("Main Camera").audio.Play();
	}
	
	public void addPoint(int toAdd) {
		// The running total, not the increment, is reported, together with whole seconds since
		// startup.
		point = point + toAdd;
		//send message
		asuse.sendReport(point, (int)Time.realtimeSinceStartup);
		this.audio.Play();
	}
	
	public void addLife() {
		lives = lives + 1;
		sfx5.audio.Play();
	}

	public void changeToAttack() {
		attack = true;
		since = 0;

		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).brave = true;
		}
		GUIS.coming();
  	}
	
	public void changeToRunning() {
		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).runAway();
		}
		attack = false;
		since = Time.realtimeSinceStartup;
		GUIS.safe();
  	}
	
	//for move to start
	public void dead() {
		// Once the game is finished, further deaths are ignored, so lives cannot drop again and
		// GameOver cannot run a second time from here.
		if(!finished) {
		lives = lives - 1;
		if(lives<=0) {
			GameOver();
		} else {
		
		
		GUIS.showDead();
		// The player respawns at playerInit and every monster is reset, while theGui.showDead
		// pauses time for two seconds.
		GameObject.Find("player").transform.position = playerInit;
		GameObject.Find("player").audio.Play();

		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).reset();
		}
		}
		}
	}
	
	public void GameOver() {
		GUIS.showGameOver();
		running = false;
		finished = true;
		sfx3.audio.Play();
		sfx6.audio.Play();
		Time.timeScale = 0;
		GameObject.Find("Main Camera").audio.Stop();
		((Controller)GameObject.Find("player").GetComponent("Controller")).isControllable = false;
		
		// Each remaining life is worth 100 points and is added before the final score is sent;
		// e.g. 420 points with 2 lives reports 620.
		point = point + lives*100;
		
		asuse.gameOver(point, (int)Time.realtimeSinceStartup);
		
		foreach(GameObject mumu in GameObject.FindGameObjectsWithTag("mumus")) {
			((Enemy)mumu.GetComponent("Enemy")).agent.enabled = false;
		}
	}
}
