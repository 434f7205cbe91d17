using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Comm {

	public class NotificationEventArgs : EventArgs {
		public int type;
		public string data;
		public NotificationEventArgs(int type, string data) {
			this.type = type;
			this.data = data;
		}
	}

	/// <summary>
	/// Client of the match server. One line a message, fields split by '|': the server sends TYPE|DATA,
	/// the client login, ready, seed, report and gameover lines. A reader thread receives, and
	/// Notification is raised on the thread that made this client.
	/// </summary>
	public class Take5 {
		public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);
		public event NotificationEventHandler Notification;

		public string seedstring = string.Empty;
		public string opponentscore = "0";
		public string sit_out_message = string.Empty;

		private TcpClient client;
		private StreamWriter writer;
		private SynchronizationContext context;

		public Take5(string ip, int port, string userId, string preRegId, string gameEngineId, string gameEngineCommonName, string processId, string affiliate_id, string loginsession_id, string tournamentId, int timeout) {
			context = SynchronizationContext.Current;
			client = new TcpClient();
			// timeout is in milliseconds. A refused connection surfaces as AggregateException from
			// Wait rather than TimeoutException.
			if (!client.ConnectAsync(ip, port).Wait(timeout)) {
				client.Close();
				throw new TimeoutException("no match server at " + ip + ":" + port);
			}
			writer = new StreamWriter(client.GetStream());
			writer.AutoFlush = true;
			send("login", userId, preRegId, gameEngineId, gameEngineCommonName, processId, affiliate_id, loginsession_id, tournamentId);
			StreamReader reader = new StreamReader(client.GetStream());
			Thread thread = new Thread(() => receive(reader));
			thread.IsBackground = true;
			thread.Start();
		}

		private void receive(StreamReader reader) {
			try {
				string line;
				while ((line = reader.ReadLine()) != null) {
					// At most two parts, so data may itself hold '|'. For example, "15|3|x" gives
					// type 15 and data "3|x".
					string[] fields = line.Split(new char[] { '|' }, 2);
					int type;
					if (!int.TryParse(fields[0], out type)) continue;
					string data = fields.Length > 1 ? fields[1] : string.Empty;
					// type and data are declared inside the loop, so each posted callback keeps
					// its own values. With no captured context, handlers run on the reader thread.
					if (context != null) context.Post(s => notify(type, data), null);
					else notify(type, data);
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
		}

		private void notify(int type, string data) {
			switch (type) {
				case 8: seedstring = data; break;
				case 15: opponentscore = data; break;
				case 17: sit_out_message = data; break;
			}
			if (Notification != null) Notification(this, new NotificationEventArgs(type, data));
		}

		private void send(params object[] fields) {
			// The lock keeps lines from different threads from interleaving. Fields must not
			// contain '|' or a line break, or the server sees extra fields or lines.
			lock (writer) writer.WriteLine(string.Join("|", fields));
		}

		public void readyOk() { send("ready"); }
		public void GetRandomSeed(int n) { send("seed", n); }
		public void sendReport(int score, int time) { send("report", score, time); }
		public void GameOver(int score, int time) { send("gameover", score, time); }
		public void closeSocket() { client.Close(); }
	}
}
