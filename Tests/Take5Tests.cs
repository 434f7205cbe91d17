using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Comm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Take5Tests {
	[Fact]
	public void LogsInTakesTheSeedAndSendsReady () {
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		SynchronizationContext.SetSynchronizationContext(null);
		Take5 take5 = new Take5("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "user", "prereg", "engine", "maze", "proc", "aff", "session", "tour", 5000);
		BlockingCollection<NotificationEventArgs> seen = new BlockingCollection<NotificationEventArgs>();
		take5.Notification += (sender, e) => seen.Add(e);
		using (TcpClient server = listener.AcceptTcpClient()) {
			StreamReader reader = new StreamReader(server.GetStream());
			StreamWriter writer = new StreamWriter(server.GetStream()) { AutoFlush = true };
			Assert.Equal("login|user|prereg|engine|maze|proc|aff|session|tour", reader.ReadLine());
			writer.WriteLine("8|130");
			NotificationEventArgs e;
			Assert.True(seen.TryTake(out e, 5000));
			Assert.Equal(8, e.type);
			Assert.Equal("130", take5.seedstring);
			take5.readyOk();
			Assert.Equal("ready", reader.ReadLine());
		}
		take5.closeSocket();
		listener.Stop();
	}
}
