using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the example player in this process, as its commands drive it, and reads back what it printed.
/// </summary>
public sealed class Game : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly Player player;
	TcpListener listener;
	TcpClient server;
	public StreamReader fromClient;
	StreamWriter toClient;

	public Game (bool flash = false, bool gameCenter = false, int frames = 3) {
		Console.SetOut(output);
		player = new Player(flash, gameCenter);
		Do("run " + frames);
	}

	public void Do (params string[] commands) {
		foreach (string command in commands) player.Command(command);
	}

	public T Find<T> (string name) where T : Component {
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	public GameDataScript Data { get { return Find<GameDataScript>("!GameData"); } }
	public GUI_handle Screens { get { return Find<GUI_handle>("Take5GUI"); } }
	public Transform Player { get { return GameObject.Find("player").transform; } }
	public Enemy[] Enemies { get { return Array.ConvertAll(GameObject.FindGameObjectsWithTag("mumus"), m => (Enemy)m.GetComponent(typeof(Enemy))); } }
	public string Printed { get { return output.ToString(); } }

	public static bool Shown (GUITexture t) { return t.active && t.enabled; }

	// What the screen command prints now.
	public string Screen () {
		int from = output.GetStringBuilder().Length;
		Do("screen");
		return output.ToString().Substring(from);
	}

	// Plays frames until done, at most the given number; the count played, or -1.
	public int Until (Func<bool> done, int frames = 3000, int sleep = 0) {
		for (int i = 0; i <= frames; i++) {
			if (done()) return i;
			Do("run 1");
			if (sleep > 0) Thread.Sleep(sleep);
		}
		return -1;
	}

	// The menu's demo button.
	public void StartDemo () {
		Do("touch 640 300", "run 1", "lift", "run 2");
	}

	// A match server on 127.0.0.1 that the launch data points at; returns once the client logged in.
	public void Match () {
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Do("send Take5 setdatas session|proc|127.0.0.1|" + ((IPEndPoint)listener.LocalEndpoint).Port + "|user|prereg|engine|maze|aff|tour");
		server = listener.AcceptTcpClient();
		fromClient = new StreamReader(server.GetStream());
		toClient = new StreamWriter(server.GetStream()) { AutoFlush = true };
		Assert.Equal("login|user|prereg|engine|maze|proc|aff|session|tour", fromClient.ReadLine());
	}

	// The server sends a line; frames play until the game shows it took it.
	public void Say (string line, Func<bool> taken) {
		toClient.WriteLine(line);
		Assert.True(Until(taken, 2000, 1) >= 0, "not taken: " + line);
	}

	public void Dispose () {
		Console.SetOut(console);
		if (server != null) server.Close();
		if (listener != null) listener.Stop();
	}
}
