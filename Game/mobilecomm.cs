using UnityEngine;
using System.Collections;
using Comm;

/// <summary>
/// Links the game to the match server through Take5. Server notifications drive the screens and the
/// level choice, and score and game-over go back out. Demo ("pff") mode skips the server.
/// </summary>
public class mobilecomm : MonoBehaviour {

/* Constants for current game state */
	private const int CONNECTED 				= 1;
	private const int SHOWING_READY  			= 2;
	private const int WAITING_FOR_OPPONENT  	= 3;
	private const int PLAYING  					= 4;
	private const int GAME_OVER 				= 5;
	private const int WON  						= 6;
	private const int LOST  					= 7;		
	private const int SEED 						= 8; 
	private const int ERROR 					= 9;
	private const int INSTANT_LOST 				= 10;
	public const int DATA						= 15;
	
	
		
	#region Members
	
	public GUIText gt;
	
	//Class that handles all the necessary calls to the Server
	public Take5 take5;
	
	private int round;
	
	//Current state of the game 
	private int state; 
	
	private GameDataScript gameData;
	
	//Handle of the game GUI object 
	public GUI_handle gui_handle; 
	
	public theGui GUIS;
	
	private string prevLog = string.Empty;
	
	private string seedString = string.Empty;
	
	public string playersStream;
	
	private temper temp;
	
	public GUIText dump2;
	
	private string flashId;
	private string loginsession_id;
	private string processId;
	private string baseConnectionIp;
	private string baseConnectionPort;
	private string userId;
	private string preRegId;
	private string gameEngineId;
	private string gameEngineCommonName;
	private string affiliate_id;
	private string tournamentId;
	
	private bool ispff;
	
	private bool quiting = false;
	private int quitcounter;
	
	
	public GUITexture gc;
	public GUITexture demo;
	
	private bool gamestarted;
	
	#endregion
	
	
	// Use this for initialization
	void Start () {
		gameData = (GameDataScript)GameObject.Find("!GameData").GetComponent("GameDataScript");
		gui_handle = (GUI_handle)GameObject.Find("Take5GUI").GetComponent("GUI_handle");
		temp = (temper)GameObject.Find("temper").GetComponent("temper");
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Android activity call. True hides gc; false shows both gc and demo.
		bool gameCenterInstalled = jo.Call<bool>("gameCenterInstalled");
		if(gameCenterInstalled) {
			gc.active = false;
		} else {
			gc.active = true;
			demo.active = true;
		}

		// temper survives scene loads, so after a demo restart reloads pm1, demo mode resumes
		// without new launch data.
		if(temp.tempMessage==1) {
			Debug.Log(temp.tempMessage);
			// Only args[0] decides demo mode. The string has enough fields for the ten indexes
			// read.
			setdatas("pff||||||||||||||||||||||||||||||");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(quiting) {
			quitcounter++;
			// One tick per frame: about 200 frames, roughly 3 s at 60 fps, before the restart or
			// exit.
			if(quitcounter>200) {
				if(gameData.ispff) {
					//restart scene
					Destroy(GameObject.Find("StaticElements"));
					Application.LoadLevel("pm1");
					quiting = false;
					quitcounter = 0;
				} else {
					exit();
				}
			}
		}
		// Back key exits at once, even during a match.
		if (Input.GetKey(KeyCode.Escape)) {
			exit();
		}
	}

	public void setdatas(string message) {
		dump2.text = string.Empty;
		// Needs at least ten '|'-separated fields, or indexing throws IndexOutOfRangeException.
		string[] args = message.Split ('|');
		loginsession_id = args[0];
		processId = args[1];
		baseConnectionIp = args[2];
		baseConnectionPort = args[3];
		userId = args[4];
		preRegId = args[5];
		gameEngineId = args[6];
		gameEngineCommonName = args[7];
		affiliate_id = args[8];
		tournamentId = args[9];
		
		if(loginsession_id.Equals("pff")){
			temp.tempMessage = 1;
			// gamestarted makes a repeated demo launch skip this setup.
			if(!gamestarted) {
				gamestarted = true;
				gui_handle.hideAll();
				ispff = true;
				demo.active = true;
				gameData.ispff = true;
			}
		} else {
			// int.Parse throws on a non-numeric port. Each call builds a new Take5 and subscribes
			// to it.
			take5 = new Take5(baseConnectionIp, int.Parse(baseConnectionPort), userId, preRegId, gameEngineId, gameEngineCommonName, processId, affiliate_id, loginsession_id, tournamentId, 5000);
			take5.Notification += new Take5.NotificationEventHandler(ShowNotification);
		}
	}
	
	
	
	/* This method will be invoked when a Notification is received */
	private void ShowNotification(object sender, NotificationEventArgs e)
  	{
		Debug.Log(e.type + " " + e.data);
		dump2.text = dump2.text + "#" + e.type + " " + e.data;
    	switch(e.type) {
			case PLAYING: //START PLAY SCENE
				// The seed is requested only on the first PLAYING notice. Later ones just hide
				// overlays.
				if(!gamestarted){
					getLevel();
					gamestarted = true;
				}
				
				GUIS.isNotification = false;
				gui_handle.hideAll();
				break;
			case SHOWING_READY: //START WAIT FOR PRESS LOADING PAGE
				// No ready screen once the local match has finished.
				if(!gameData.finished) {
					gui_handle.showReady();
				}
				break;
			case WAITING_FOR_OPPONENT: //LOAD WAIT PAGE
				gui_handle.showWaiting();
				break;
			case LOST: // START LOST SCREEN
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				gui_handle.showLost();
				take5.closeSocket();
				WaitThenExit();
				break;
			
			case WON: //START WON SCREEN
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				gui_handle.showWon();
				take5.closeSocket();
				WaitThenExit();
				break;
			
			case DATA:
				gameData.oppPoint = take5.opponentscore;
				break;
			
			case INSTANT_LOST:
				gui_handle.showLost();
				gameData.finished = true;
				gameData.running = false;
				// Freezes play at once. Unlike WON and LOST, no exit is scheduled here.
				Time.timeScale = 0;
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				break;
			
			case 17:
				GUIS.showNotification(take5.sit_out_message);
				break;
      	case SEED:
			dump2.text = seedString;
			// Only the first seed loads a level; later SEED notices leave it unchanged.
			if(seedString.Equals(string.Empty)) {
				seedString = take5.seedstring;
				gameData.loadLevel(seedString);
				Debug.Log("SEED:" + seedString);
			}
			break;
    	}
	}

	
	/* This method will be invoked when the player press on the taky5 box */
	public void openURL() {
		
		getUrl();
	}
	
	private void getUrl() {
		WWW request = new WWW("http://gamecenter.example/gamecenter_android.php");
		StartCoroutine(WaitForRequest(request));
	}
 
	//here is where we wait
	private IEnumerator WaitForRequest(WWW www) {
		yield return www;
		if (www.error == null){
			System.Uri page;
			// quiting stops the page opening twice. The URL opened is the response body, when it is
			// an http or https address.
			if(!quiting && System.Uri.TryCreate(www.text, System.UriKind.Absolute, out page) && (page.Scheme == System.Uri.UriSchemeHttp || page.Scheme == System.Uri.UriSchemeHttps)) {
				Application.OpenURL(www.text);
				quiting = true;
			}
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	private void WaitThenExit() {
		// Update counts frames from here, then restarts or exits.
		quiting = true;
	}

	/* This method will be invoked when the player press on the Ready box */
	public void ReadyPress()
	{
		take5.readyOk();
	}
	
	/* This method will be invoked every second during the game play */
	public void sendReport(int score, int time)
	{
		// Demo mode reports nothing.
		if(!gameData.ispff){
			take5.sendReport(score, time);
			dump2.text = score + " " +time;
		}
	}
	
	/* This method will be invoked when the player lost a round */
	public void gameOver(int score, int time)
	{
		if(!gameData.ispff){
			take5.GameOver(score, time);
		} else {
			// With no server result in demo mode, the restart countdown starts straight away.
			WaitThenExit();
		}
		gui_handle.showGameOver();
	}
	
	/* Requests the random seed that selects the level */
	public void getLevel()
	{
		// The reply arrives as a SEED notification.
		take5.GetRandomSeed(1);
	}
	
	public void exit()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("exit");
	}
}
