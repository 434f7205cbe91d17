/*
 * Bridges the game to its ActionScript host: Awake reads a '|'-separated setup string, caches the
 * GUI and game-data objects and announces load, init and connect in that order. Update polls the
 * host status every 26 frames. It maps each status code to GUI_handle screens and GameDataScript
 * changes, then copies the opponent's points from the host's players string. Each ON_* method
 * forwards its event name and argument to ExternalInterface.call when the host reports it
 * available, and otherwise only logs.
 */
using UnityEngine;
using System;
public class ASuse : MonoBehaviour {
	/// <summary>
	/// These codes must match the integers returned by the host's getStatus expression; only some
	/// of them have a case in Update.
	/// </summary>
	private const int DISCONNECTED = 0;
	private const int CONNECTED = 1;
	private const int SHOWING_READY = 2;
	private const int WAITING_FOR_OPPONENT = 3;
	private const int PLAYING = 4;
	private const int GAME_OVER = 5;
	private const int WON = 6;
	private const int LOST = 7;
	private const int SEED = 8;
	private const int ERROR = 9;
	private const int INSTANT_LOST = 10;

	public GUIText gt;
	public GUIText gt2;

	/// <summary>
	/// Frame counter that throttles host polling; Update polls when it exceeds 25 and then restarts
	/// it.
	/// </summary>
	private int round;
	private int state;
	private GameDataScript gameData;
	public GUI_handle gui_handle;
	private string flashId;
	private bool gamestarted;
	private string seedString;
	private string playersStream;
	public theGui GUIS;
	
	void Awake () {

		// Kept across scene loads so the polling and the cached references survive level changes.
		DontDestroyOnLoad(transform.gameObject);
		gui_handle = (GUI_handle) GameObject.Find("Take5GUI").GetComponent(typeof(GUI_handle));

		string data = Flash.ActionScript.Expression<string>("Take5.getVars()");
		gt.text = data;
		// The string needs at least eight '|' fields, or indexing vars[7] throws; of these fields
		// only flashId is stored.
		string [] vars = data.Split('|');
		string partner = vars[0];
		string lang = vars[1];
		string mode = vars[2];
		string stakeInChips = vars[3];
		string stakeInCurrency = vars[4];
		string gameId = vars[5];
		string bankroll = vars[6];
		flashId = vars[7];
		string groupId=  "Valnodex";
		string wid = "16";

		gameData = (GameDataScript) GameObject.Find("!GameData").GetComponent(typeof(GameDataScript));

		// Empty arguments are sent, so the host receives '' for each of these three events.
		ON_LOADED(string.Empty);
		ON_INITED(string.Empty);
		ON_CONNECTED(string.Empty);



	}
	
	// Update is called once per frame 
	void Update () {
		// Round goes 0→26 before the first poll and 1→26 afterwards, e.g. polls happen on frames
		// 27, 53, 79 and so on.
		if (round > 25) {
			// The status is re-read every poll, so a code without a case here (CONNECTED,
			// GAME_OVER, ERROR) just leaves the screens as they were.
			state =  Flash.ActionScript.Expression<int>("Take5.getStatus()");
			gt.text = state.ToString();
			switch (state) {
			case DISCONNECTED:
				gt2.text = "SOCKET ERROR - NOT CONNECTED";
				break;
			case PLAYING:
				// Gamestarted makes ON_GAME_START fire once even though PLAYING is seen on every
				// later poll; nothing in this class clears it.
				if (!gamestarted) {
					getLevel();
					ON_GAME_START(string.Empty);
					gamestarted = true;
					gui_handle.hideAll();
				}
				break;
			case SHOWING_READY:
				if (!gameData.finished) {
					gui_handle.showReady();
				}
				break;
			case WAITING_FOR_OPPONENT:
				gui_handle.showWaiting();
				break;
			case LOST:
				gui_handle.showLost();
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				break;
			case WON:
				gui_handle.showWon();
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				break;
			case INSTANT_LOST:
				gui_handle.showLost();
				gameData.finished = true;
				gameData.running = false;
				// A time scale of zero freezes everything driven by Time.deltaTime until something
				// restores it.
				Time.timeScale = 0;
				GUIS.isGameOver = false;
				GUIS.isCleared = false;
				break;
			case SEED:
				seedString = Flash.ActionScript.Expression<string>("Take5.getSeed()");
				// This runs on every poll while the host stays in SEED, so the level is reloaded
				// and started again each time.
				gameData.loadLevel(seedString);
				gameData.StartGame();
				break;
			}

			playersStream = Flash.ActionScript.Expression<string>("Take5.getPlayers()");
			string [] players = playersStream.Split('|');
			// Only a third field counts as the opponent's points; shorter strings leave oppPoint
			// unchanged.
			if(players.Length > 2){
				gameData.oppPoint = players[2];
			}
			round = 0;
		}
		round ++;
	}
	public void ON_LOADED (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			// Arg is placed inside single quotes in the ActionScript statement text, so it reaches
			// the host as a string literal.
			Flash.ActionScript.Statement("ExternalInterface.call('ON_LOADED', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}

	public void ON_INITED (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_INITED', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}

	public void ON_CONNECTED (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_CONNECTED', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_DISCONNECTED (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_DISCONNECTED', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_RECONNECTED (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_RECONNECTED', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_BOUNTY (string arg) {
		// Wraps the value in a one-key JSON object, e.g. 12 becomes {"opponentBounty":"12"}.
		arg = "{\"opponentBounty\":\""+arg+"\"}";
		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_BOUNTY', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_READY (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_READY', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}
	}
	public void ON_GAME_START (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_GAME_START', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_GAME_END (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_GAME_END', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}
	public void ON_RESULT (string arg) {

		bool exists = Flash.ActionScript.Expression<bool>("ExternalInterface.available");
		if(exists){
			Flash.ActionScript.Statement("ExternalInterface.call('ON_RESULT', '" + arg + "')");
		}
		else{
			Debug.Log("ExternalInterface not available");
		}

	}

	/// <summary>
	/// Entry point for the ready button; it only reports readiness, and the host's next status
	/// decides what is shown.
	/// </summary>
	public void ReadyPress(){
		ON_READY(string.Empty);
	}

	public void getLevel(){
	}
	public void sendReport(int score, int time){
	}
	/// <summary>
	/// Shows the local game-over overlay before telling the host the game ended.
	/// </summary>
	public void gameOver(int score, int time){
		gui_handle.showGameOver();
		ON_GAME_END(string.Empty);
	}
}
