/*
 * Draws the HUD and overlays in every scene it survives into, and handles taps on its music and
 * camera buttons. GameDataScript drives it: coming and safe tint a full-screen alarm texture and
 * start it fading, and showDead and showGameOver freeze time behind an overlay. points reads the
 * score, lives, time and opponent score straight from GameDataScript. Layout uses one unit, a
 * fifteenth of the screen height.
 */
using UnityEngine;

public class theGui : MonoBehaviour {
	
	public Texture alarm;
	public Texture cleared_texture;
	public Texture fsdead;
	public Texture sitout;
	public Texture gameover;
	public Texture clock;
	public Texture point;
	public Texture oppscores;
	public Texture music;
	public Texture music_off;
	public Texture cam;
	public Texture life;
	public Texture redline;
	public Texture vignette;
	private Texture music_state;
	private float egyseg;
	
	private Color buttonsColor = new Color(1, 1, 1, 1);
	
	private float alpha;
	public float fader;
	private Color textureColor;
	
	public bool isCleared;
	public bool isLifeLost;
	public bool isNotification;
	public GUIStyle Style;
	public bool isGameOver;
	
	private float displayed;
	private float linePos;
	private GameDataScript gameData;
	
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		linePos = Screen.width;
	}
	// Use this for initialization
	void Start () {
		gameData = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
		textureColor = GUI.color;
		music_state = music;
	}
	
	// Update is called once per frame
	void Update () {
		egyseg = Screen.height/15;
		// The alarm fades in by fader each frame. Past 1 the sign flips, so it fades back and
		// stays clamped at 0 until coming or safe set a positive fader again. With 0.03, the
		// fade-in from 0 takes 34 frames.
		alpha = alpha + fader;
		if(alpha<0){
			alpha = 0;
		}
		if(alpha>1){
			fader = fader*(-1);
		}
		
		if(Input.GetMouseButtonUp(0)) {
			// Input y grows upward, so it is flipped against Screen.height to test the music
			// button's GUI rect, one unit square at (unit, unit).
			if(Input.mousePosition.x > egyseg) {
				if(Input.mousePosition.x < egyseg*2) {
					if((Screen.height-Input.mousePosition.y) > (egyseg)) {
						if((Screen.height-Input.mousePosition.y) < egyseg*2) {
							//clicked on sound
							//change state
							Debug.Log("MUSIC");
							if(music_state==music) {
								music_state = music_off;
								GameObject.Find("Main Camera").audio.volume = 0;
							} else {
								music_state = music;
								GameObject.Find("Main Camera").audio.volume = 1;
							}
						}
					}
				}
			}
			
			if(Input.mousePosition.x > (Screen.width-egyseg*2)) {
					if((Screen.height-Input.mousePosition.y) > (egyseg)) {
						if((Screen.height-Input.mousePosition.y) < egyseg*2) {
							//clicked on cam
							//change state
							Debug.Log("CAMCHANGE");
							if(gameData.camZoomed) {
								gameData.camZoomed = false;
							} else {
								gameData.camZoomed = true;
							}
						}
					}
			}
		}

	}
	
	//for move to start
	public void showDead() {
		// Time is frozen and the moment is recorded in real time, which keeps running; OnGUI lifts
		// the overlay and restores the time scale two seconds later.
		Time.timeScale = 0;
		displayed = Time.realtimeSinceStartup;
		isLifeLost = true;
		Handheld.Vibrate();
	}
	
	public void showGameOver() {
		
		Time.timeScale = 0;
		isGameOver = true;
		Handheld.Vibrate();
	}
	
	public void showNotification(string notif) {
		isNotification = true;

	}
	
	
	void OnGUI() {
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), vignette);
		if(alpha!=0) {
			textureColor.a = alpha;
			GUI.color = textureColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), alarm);
		}
		// buttons resets GUI.color to opaque white, so the alarm tint does not carry over to the
		// overlays and HUD drawn after it.
		buttons();
		if(isCleared) {
			GUI.DrawTexture(new Rect((Screen.width/2)-256, (Screen.height/2)-128, 512, 256), cleared_texture);
		}
		if(isGameOver) {
			GUI.DrawTexture(new Rect((Screen.width/2)-256, (Screen.height/2)-128, 512, 256), gameover);
		}
		if(isLifeLost) {
			GUI.DrawTexture(new Rect((Screen.width/2)-256, (Screen.height/2)-128, 512, 256), fsdead);
			if(((Time.realtimeSinceStartup - displayed > 2) && displayed != 0)) {
				isLifeLost = false;
				Time.timeScale = 1;
			}
		}
		
		if(isNotification) {
			GUI.DrawTexture(new Rect((Screen.width/2)-256, (Screen.height/2)-64, 512, 128), sitout);
		}
		points();
	}
	
	public void coming() {
		textureColor.r = 1f;
		textureColor.g = 0f;
		textureColor.b = 0f;
		fader = 0.03f;
	}
	
	public void safe() {
		textureColor.r = 0f;
		textureColor.g = 1f;
		textureColor.b = 1f;
		fader = 0.05f;
	}
	
	private void buttons() {
		GUI.color = buttonsColor;
		GUI.DrawTexture(new Rect(egyseg, egyseg, egyseg, egyseg), music_state);
		GUI.DrawTexture(new Rect(Screen.width-egyseg*2, egyseg, egyseg, egyseg), cam);
	}
	
	public void cleared() {
		isCleared = true;
	}
	
	public void points() {
		// The top row is centred: lives sit at -3.5 to -2.5 units from the middle, score at ±0.5
		// and time at +2.5 to +3.5, with the opponent score on a second row 2.5 units down.
		GUI.DrawTexture(new Rect((Screen.width)/2-egyseg*3-egyseg/2, egyseg,egyseg, egyseg), life);
		GUI.Label(new Rect((Screen.width)/2-egyseg*2-egyseg/2, egyseg, egyseg, egyseg), "x "+gameData.lives, Style);
		GUI.DrawTexture(new Rect((Screen.width)/2+egyseg*3-egyseg/2, egyseg, egyseg, egyseg), clock);
		GUI.Label(new Rect((Screen.width)/2+egyseg*3+egyseg/2, egyseg, egyseg*2, egyseg), " "+gameData.gametime, Style);
		GUI.DrawTexture(new Rect((Screen.width)/2-egyseg/2, egyseg, egyseg, egyseg), point);
		GUI.Label(new Rect((Screen.width)/2+egyseg/2, egyseg, egyseg*2, egyseg), ""+gameData.point, Style);
		GUI.DrawTexture(new Rect((Screen.width)/2-egyseg/2, egyseg*2.5f, egyseg, egyseg), oppscores);
		GUI.Label(new Rect((Screen.width)/2+egyseg/2, egyseg*2.5f, egyseg*2, egyseg), ""+gameData.oppPoint, Style);
		
		
		if(gameData.since>0) {
			// since is above zero only between changeToRunning and changeToAttack, and the target
			// reaches the screen width at 7 seconds, matching the switch back to attack. linePos
			// moves a tenth of the remaining gap each frame (e.g. from 1280 toward 640 it reaches
			// 1216), and the bar runs from there to the right edge.
			float attackLine = (Time.realtimeSinceStartup - gameData.since)*(Screen.width/7f);
			linePos = linePos+((attackLine-linePos)/10);
			GUI.DrawTexture(new Rect(linePos, egyseg*2.2f, Screen.width-linePos, 2.5f), redline);
		}
	}
}
